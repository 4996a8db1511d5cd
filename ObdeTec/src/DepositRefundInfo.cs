using System;

namespace ObdeTec
{
    /// <summary>
    /// 保证金退款数据
    /// </summary>
    public class DepositRefundInfo
    {
        /// <summary>
        /// 金额
        /// </summary>
        public decimal Amount { get; set; }
        /// <summary>
        /// 退款状态
        /// </summary>
        public DepositRefundStatus Status { get; set; }
        /// <summary>
        /// 退款方式
        /// </summary>
        public DepositRefundType Type { get; set; }
        /// <summary>
        /// 提现账号
        /// </summary>
        public string Account { get; set; }
        /// <summary>
        /// 创建日期
        /// </summary>
        public DateTime CreateDate { get; set; }
    }
}
