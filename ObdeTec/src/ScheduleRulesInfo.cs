using System;

namespace ObdeTec
{
    /// <summary>
    /// 调度规则
    /// </summary>
    public class ScheduleRulesInfo
    {
        /// <summary>
        /// 提前预约时间
        /// </summary>
        public Int32 Preorder { get; set; }
        /// <summary>
        /// 提前预约时间
        /// </summary>
        public Int32 HourStep { get; set; }
        /// <summary>
        /// 最多时租车时长
        /// </summary>
        public Int32 HourLease { get; set; }
        /// <summary>
        /// 最多时租车时长
        /// </summary>
        public Int32 Lehour { get; set; }
        /// <summary>
        /// 最多时租车时长
        /// </summary>
        public Int32 Leday { get; set; }
        /// <summary>
        /// 提前预约时间
        /// </summary>
        public Int32 DayStep { get; set; }
        /// <summary>
        /// 最多时租车时长
        /// </summary>
        public Int32 Dleday { get; set; }
        /// <summary>
        /// 时租价格
        /// </summary>
        public decimal HourPrice { get; set; }

        /// <summary>
        /// '日租价格
        /// </summary>
        public decimal DayPrice { get; set; }

        /// <summary>
        /// 保证金
        /// </summary>
        public virtual decimal Deposit { get; set; }
    }
}
