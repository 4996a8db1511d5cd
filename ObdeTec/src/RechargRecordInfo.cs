using System;

namespace ObdeTec
{
    /// <summary>
    /// 充值信息记录
    /// </summary>
    public class RechargRecordInfo
    {
        /// <summary>
        /// 当前充值记录ID
        /// </summary>
        public Guid ID { get; set; }
        /// <summary>
        /// 时间套餐ID
        /// </summary>
        public Guid TimeSuitId { get; set; }
        /// <summary>
        /// 时间套餐名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 时间套餐价格
        /// </summary>
        public decimal TimeSuitMoney { get; set; }
        /// <summary>
        /// 时间套餐时间长度
        /// </summary>
        public int TimeSuitTimelength { get; set; }
        /// <summary>
        /// 会员ID
        /// </summary>
        public Guid MemberId { get; set; }
        /// <summary>
        /// 会员名称
        /// </summary>
        public string Username { get; set; }
        /// <summary>
        /// 有效期至
        /// </summary>
        public DateTime ExpiredDate { get; set; }
        /// <summary>
        /// 是否过期
        /// </summary>
        public bool IsExpired { get; set; }
        /// <summary>
        /// 充值
        /// </summary>
        public int Recharge { get; set; }
        /// <summary>
        /// 剩余
        /// </summary>
        public int SurplusTime { get; set; }
        /// <summary>
        /// 可用时间
        /// </summary>
        public int AvailablTime { get; set; }
        /// <summary>
        /// 即将过时
        /// </summary>
        public int SoonExpiredTime { get; set; }
        /// <summary>
        /// 过期时间 
        /// </summary>
        public int ExpiredTime { get; set; }
        /// <summary>
        /// 是否有效
        /// </summary>
        public bool IsEnable { get; set; }
        /// <summary>
        /// 套餐类型 时长 里程 2.0
        /// </summary>
        public TimeSuitType timeType { get; set; }
        /// <summary>
        /// This is the only virtual member in the class. A subclass or proxy can override this one
        /// and no other member.
        /// </summary>
        public virtual DateTime CreateDate { get; set; }
    }
}
