using System;



namespace ObdeTec
{
    /// <summary>
    /// 站点数据模型
    /// </summary>
    public class ParkingInfo
    {
       /// <summary>
       /// Id
       /// </summary>
       public  Guid Index { get; set; }
       /// <summary>
       /// 站点名称
       /// </summary>
       public  string Name { get; set; }
       /// <summary>
       /// 地址
       /// </summary>
       public  string Address { get; set; }
       /// <summary>
       /// 空闲车辆
       /// </summary>
       public  int AvailableCount { get; set; }
       /// <summary>
       /// 总车位
       /// </summary>
       public  int TotalSpaces { get; set; }
       /// <summary>
       /// 预约车位
       /// </summary>
       public  int OrderSpaces{ get; set; }
       /// <summary>
       /// 充电桩
       /// </summary>
       public  int ChargingPiles { get; set; }
      /// <summary>
      /// 经度
      /// </summary>
       public  double LocationX { get; set; }
       /// <summary>
       /// 纬度
       /// </summary>
       public  double LocationY { get; set; }
       /// <summary>
       /// 半径(m)
       /// </summary>
       public  double Radius{ get; set; }
        /// <summary>
        /// 状态
        /// </summary>
        public string State { get; set; }
        /// <summary>
        /// Path
        /// </summary>
        public string Path { get; set; }
    }
}
