using System;

namespace ObdeTec
{
    /// <summary>
    /// 汽车信息数据
    /// </summary>
    public class CarInfo
    {
        /// <summary>
        /// 汽车Id
        /// </summary>
        public Guid Index { get; set; }
       /// <summary>
       /// 所属站点Id
       /// </summary>
        public Guid? ParkingIndex { get; set; }
        /// <summary>
        /// 所属站点名称
        /// </summary>
        public string ParkingName { get; set; }
        /// <summary>
        /// 号牌
        /// </summary>
        public string CarNum { get; set; }
        /// <summary>
        /// 当前电量
        /// </summary>
        public double NowElectricity { get; set; }
       /// <summary>
       /// 剩余续航
       /// </summary>
        public double RemainderMileage { get; set; }
        /// <summary>
        /// 座位数
        /// </summary>
        public int Seats { get; set; }
        /// <summary>
        /// 汽车型号
        /// </summary>
        public string Model { get; set; }
        /// <summary>
        /// 驱动方式
        /// </summary>
        public string DriveType { get; set; }
        /// <summary>
        /// 当前地址
        /// </summary>
        public string NowAddress { get; set; }
       /// <summary>
       /// 计费方式
       /// </summary>
        public string UnitPriceComment { get; set; }
       /// <summary>
       /// 当前位置经度
       /// </summary>
        public double LocationX { get; set; }
       /// <summary>
       /// 当前位置纬度
       /// </summary>
        public double LocationY { get; set; }
       /// <summary>
       /// 速度(km/h)
       /// </summary>
        public double Speed { get; set; }
       /// <summary>
       /// 可租用状态
       /// </summary>
        public bool Available { get; set; }
       /// <summary>
       /// 长度
       /// </summary>
        public double Mileage { get; set; }
       /// <summary>
       /// 是否锁定
       /// </summary>
        public bool IsLocked { get; set; }
       /// <summary>
       /// 可租用状态备注
       /// </summary>
        public string AvailableComments { get; set; }
      /// <summary>
      /// 汽车当前状态
      /// </summary>
        public CarState CarState { get; set; }
        /// <summary>
        /// 汽车充电状态
        /// </summary>
        public ChargeState ChargeState { get; set; }
    }
}
