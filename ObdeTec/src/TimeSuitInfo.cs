using System;

namespace ObdeTec
{
    /// <summary>
    /// 时间套餐商品
    /// </summary>
    public class TimeSuitInfo
    {
        /// <summary>
        /// 时间套餐ID
        /// </summary>
        public Guid Index { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 金额
        /// </summary>
        public decimal Price { get; set; }

        /// <summary>
        /// 时间长度
        /// </summary>
        public int Timelength { get; set; }

        /// <summary>
        /// 有效期
        /// </summary>
        public int Valid { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }
        /// <summary>
        /// 是否启用
        /// </summary>
        public bool IsEnable { get; set; }

        /// <summary>
        /// 套餐类型 时长 里程 2.0
        /// </summary>
        public TimeSuitType timeType { get; set; }
        /// <summary>
        /// 是否过期
        /// </summary>
        public bool IsExpired { get; set; }
        /// <summary>
        /// 是剩余时间
        /// </summary>
        public int SurplusTime { get; set; }
    }
}
