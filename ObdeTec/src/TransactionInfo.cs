namespace ObdeTec
{
    /// <summary>
    /// 交易数据
    /// </summary>
    public class TransactionInfo
    {
        /// <summary>
        /// 交易来源
        /// </summary>
        public TransactionSource Source { get; set; }

        /// <summary>
        /// 交易金额
        /// </summary>
        public decimal Money { get; set; }

        /// <summary>
        /// 交易数据
        /// </summary>
        public string Data { get; set; }
    }
}
