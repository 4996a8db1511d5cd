namespace ObdeTec
{
    /// <summary>
    /// 接口返回对象
    /// </summary>
  public  class ResultVM
    {
      /// <summary>
      /// 申请停车场返回code
      /// </summary>
        public int Code { get; set; }
      /// <summary>
      /// 返回状态 消息
      /// </summary>
        public string Mesage { get; set; }
    }
}
