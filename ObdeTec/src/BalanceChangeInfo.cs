using System;
using ObdeTec;

namespace ObdeTec
{
    /// <summary>
    /// 余额变更日志 数据模型
    /// </summary>
    public class BalanceChangeInfo
    {
        /// <summary>
        /// 变更时间
        /// </summary>
        public virtual DateTime CreateDate { get; set; }
        /// <summary>
        /// 变更金额
        /// </summary>
        public virtual decimal Change { get; set;}
        /// <summary>
        /// 变更详情
        /// </summary>
        public virtual string Comment { get; set; }
    }
}
