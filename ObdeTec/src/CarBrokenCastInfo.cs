using System;

namespace ObdeTec
{
    /// <summary>
    /// 出险数据
    /// </summary>
    public class CarBrokenCastInfo
    {
       /// <summary>
       /// Id
       /// </summary>
        public Guid Index { get; set; }
       /// <summary>
       /// 车牌
       /// </summary>
        public string CarNum { get; set; }
        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName { get; set; }
        /// <summary>
        /// 出险时间
        /// </summary>
        public DateTime Time { get; set; }
        /// <summary>
        /// 事故认定费用
        /// </summary>
        public decimal Cost { get; set; }
        /// <summary>
        /// 异议期截止时间
        /// </summary>
        public DateTime OrverTime { get; set; }
        /// <summary>
        /// 异议处理日期
        /// </summary>
        public DateTime? PayTime { get; set; }
        /// <summary>
        /// 异议处理状态
        /// </summary>
        public Paystatus Status { get; set; }

    }
}
