namespace ObdeTec
{
    /// <summary>
    /// 汽车轨迹信息
    /// </summary>
    public  class CarTrackingInfo
    {
     /// <summary>
     /// 所在纬度
     /// </summary>
        public double LocationX { get; set; }
       /// <summary>
       /// 所在经度
       /// </summary>
        public double LocationY { get; set; }
       /// <summary>
       /// 地址
       /// </summary>
        public string Address { get; set; }
       /// <summary>
       /// 速度(km/h)
       /// </summary>
        public double Mileage { get; set; }
    }
}
