using System;
using ObdeTec;

namespace ObdeTec
{
    /// <summary>
    /// 停车场报修数据
    /// </summary>
    public class ParkingInspectionReportInfo
    {
        /// <summary>
        /// 报修订单Id
        /// </summary>
        public Guid Index { get; set; }
        /// <summary>
        /// 现场工作人员Id
        /// </summary>
        public Guid OnSiteStaffId { get; set; }
        /// <summary>
        /// This is a public field, not a property. Tools that only walk properties, such as some
        /// serializers and data binders, will not see it.
        /// </summary>
        public string Username;
        /// <summary>
        /// Also a field rather than a property, so it behaves like Username for binding and
        /// serialization.
        /// </summary>
        public string Phone;
        /// <summary>
        /// 现场工作人员
        /// </summary>
        public string OnSiteStaff { get; set; }
        /// <summary>
        /// 停车场Id
        /// </summary>
        public Guid ParkingId { get; set; }
        /// <summary>
        /// 停车场
        /// </summary>
        public string Parking { get; set; }

        /// <summary>
        /// 检修时间
        /// </summary>
        public DateTime Time { get; set; }
        /// <summary>
        /// 故障类型
        /// </summary>
        public string FaultType { get; set; }
        /// <summary>
        ///故障描述 
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// 维修内容
        /// </summary>
        public string Result { get; set; }
        /// <summary>
        /// 图片路径集合
        /// </summary>
        public string[] ImageUrl { get; set; }
        /// <summary>
        /// 订单状态
        /// </summary>
        public MaintenanceStatus Status { get; set; }
        /// <summary>
        /// 检修维护时间
        /// </summary>
        public DateTime? MaintenanceTime { get; set; }
        /// <summary>
        /// 检修维护人Id
        /// </summary>
        public string MaintenanceMenmberId { get; set; }
    }
}
