using System;

namespace ObdeTec
{
    /// <summary>
    /// 保证金数据
    /// </summary>
    public class DepositInfo
    {
       /// <summary>
       /// Id
       /// </summary>
        public Guid Index { get; set; }
       /// <summary>
       ///保证金人 
       /// </summary>
        public string Member { get; set; }
       /// <summary>
       /// 收款人 
       /// </summary>
        public string Name { get; set; }
       /// <summary>
       /// 支付时间
       /// </summary>
        public DateTime Date { get; set; }
        /// <summary>
        /// 支付金额
        /// </summary>
        public decimal Change { get; set; }
       /// <summary>
       /// 支付详情
       /// </summary>
        public string Comment { get; set; }
    }
}
