namespace ObdeTec
{
    /// <summary>
    /// 还车设置
    /// </summary>
    public class ReturnCarSet
    {
        /// <summary>
        /// 手续费(元)
        /// </summary>
        public double Poundage { get; } = 200;
    }
}
