namespace ObdeTec
{
    /// <summary>
    /// 汽车状态信息
    /// </summary>
    public class CarStatusInfo
    {
       /// <summary>
       /// ACC状态
       /// </summary>
        public bool ACC { get; set; }
       /// <summary>
       /// 门状态
       /// </summary>
        public bool Dool { get; set; }
        /// <summary>
        /// 开电源状态
        /// </summary>
        public bool Power { get; set; }
       /// <summary>
       /// 锁车状态
       /// </summary>
        public bool IsLocked { get; set; }
       /// <summary>
       /// 返回消息
       /// </summary>
        public string ResultMessage { get; set; }
    }
}
