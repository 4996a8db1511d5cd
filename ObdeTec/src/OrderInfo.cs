using System;
using ObdeTec;

namespace ObdeTec
{
    /// <summary>
    /// 订单实体数据
    /// </summary>
    public class OrderInfo
    {
        /// <summary>
        /// 订单Id
        /// </summary>
        public Guid Index { get; set; }
      /// <summary>
       /// 车辆Id
       /// </summary>
        public Guid CarId { get; set; }
        /// <summary>
        /// 号牌
        /// </summary>
        public string CarNum { get; set; }
        
        /// <summary>
        /// 昵称
        /// </summary>
        public string Username { get; set; }

        /// <summary>
        /// 用户Id
        /// </summary>
        public Guid MemberId { get; set; }

        /// <summary>
        /// 会员组Id
        /// </summary>
        public Guid GroupID { get; set; }

        /// <summary>
        /// 会员组
        /// </summary>
        public string GroupName { get; set; }
        /// <summary>
        /// 电话
        /// </summary>
        public string Phone { get; set; }
       /// <summary>
       /// 接单人Id
       /// </summary>
        public string TName { get; set; }
        /// <summary>
        /// 订单状态
        /// </summary>
        public OrderStatus Status { get; set; }

        /// <summary>
        /// 提交时间
        /// </summary>
        public DateTime CreateDate { get; set; }
        /// <summary>
        /// 编辑时间
        /// </summary>
        public DateTime EditDate { get; set; }
        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime? StartDate { get; set; }
        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime? EndDate { get; set; }
       /// <summary>
       /// 时间长度
       /// </summary>
        public int Rentlen { get; set; }
        /// <summary>
        /// 订单持续时间
        /// </summary>
        public string Rentlens { get; set; }
        /// <summary>
        /// 汽车当前位置
        /// </summary>
        public string NowAddress { get; set; }
       /// <summary>
       /// 租赁地点
       /// </summary>
        public string ParkingName { get; set; }
      /// <summary>
      /// 订单费用(总共费用)
      /// </summary>
        public decimal Cost { get; set; }
       /// <summary>
       ///计费方式(单价%天)
       /// </summary>
        public string CostComment { get; set; }
      /// <summary>
      /// 租车网点地址
      /// </summary>
        public string LeaseAddress { get; set; }
       /// <summary>
       /// 还车地点
       /// </summary>
        public string ReturnAddress { get; set; }
       /// <summary>
       /// 剩余续航 当前电量
       /// </summary>
        public double RemainderMileage { get; set; }
      /// <summary>
      /// 行驶公里数
      /// </summary>
        public double DrivingMileage { get; set; }
       /// <summary>
       /// 租车类型
       /// </summary>
        public RentalCarType RentalCarType { get; set; }
       /// <summary>
       /// 操作人Id
       /// </summary>
        public Guid? AuditorId { get; set; }
       /// <summary>
       /// 操作人
       /// </summary>
        public string CName { get; set; }
       /// <summary>
       /// 是否是员工代办
       /// </summary>
        public bool IsPersonHanding { get; set; }

        /// <summary>
        /// 实际费用
        /// </summary>
        public decimal ActualCost { get; set; }

        /// <summary>
        /// 编辑费用
        /// </summary>
        public decimal EditCost { get; set; }
    }
}
