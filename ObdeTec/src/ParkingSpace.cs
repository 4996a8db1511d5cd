using System;

namespace ObdeTec
{
    /// <summary>
    /// 停车场空间实体数据
    /// </summary>
    public class ParkingSpace
    {
        /// <summary>
        /// 车站Id
        /// </summary>
        public Guid ParkingId { get; set; }
       /// <summary>
       /// 车站名称
       /// </summary>
        public string ParkingName { get; set; }
       /// <summary>
       /// 已投放
       /// </summary>
        public int IsUsed { get; set; }
       /// <summary>
       /// 空闲
       /// </summary>
        public int IsEmpty { get; set; }
       /// <summary>
       /// 已预约
       /// </summary>
        public int IsOrder { get; set; }
       /// <summary>
       /// 充电桩数量
       /// </summary>
        public int ChargingPileNum { get; set; }
    }
}
