using System;

namespace ObdeTec
{
     /// <summary>
    /// 车辆异常情况上报数据
    /// </summary>
    public class CarExceptionRecordInfo
    {
       /// <summary>
       /// 车辆异常情况上报记录ID
       /// </summary>
        public Guid Index { get; set; }
       /// <summary>
       /// 现场工作人员Id
       /// </summary>
        public Guid OnSiteStaffId { get; set; }
       /// <summary>
       /// 现场工作人员用户名
       /// </summary>
        public string OnSiteStaffName { get; set; }
       /// <summary>
       /// 出险车辆Id
       /// </summary>
        public Guid CarId { get; set; }
       /// <summary>
       /// 出险车辆号牌
       /// </summary>
        public string CarNum { get; set; }
        /// <summary>
        /// 出险站点Id
        /// </summary>
        public Guid ParkingId { get; set; }
       /// <summary>
       /// 出险站点名称
       /// </summary>
        public string ParkingName { get; set; }
       /// <summary>
       /// 异常类型
       /// </summary>
        public string ExceptionType { get; set; }
       /// <summary>
       /// 事故描述
       /// </summary>
        public string ExceptionContent { get; set; }
       /// <summary>
       /// 出险图片列表
       /// </summary>
        public string ImageUrl { get; set; }
       /// <summary>
       /// 创建时间
       /// </summary>
        public DateTime CreateDate { get; set; }
    }
}
