using System;

namespace ObdeTec
{
    /// <summary>
    /// 车辆违章数据
    /// </summary>
    public class EndorsementInfo
    {
       /// <summary>
       /// 违章数据Id
       /// </summary>
        public Guid EndorsementId { get; set; }
       /// <summary>
       /// 订单Id
       /// </summary>
        public Guid OrderId { get; set; }
       /// <summary>
       /// 车牌
       /// </summary>
        public string CarNum { get; set; }
       /// <summary>
       /// 描述
       /// </summary>
        public string Description { get; set; }
       /// <summary>
       /// 扣分
       /// </summary>
        public int Points { get; set; }
        /// <summary>
        /// 罚款金额
        /// </summary>
        public decimal Fine { get; set; }
       /// <summary>
       /// 违章时间
       /// </summary>
        public DateTime IllegalTime { get; set; }
       /// <summary>
       /// 违章地点
       /// </summary>
        public string IllegalRoad { get; set; }
       /// <summary>
       /// 处理时间
       /// </summary>
        public DateTime? DealTime { get; set; }
       /// <summary>
       /// 处理方式
       /// </summary>
        public EndorsementHandleType Type { get; set; }
        /// <summary>
        /// 处理状态
        /// </summary>
        public EndorsementHandleStatus Status { get; set; }
       
    }
}
