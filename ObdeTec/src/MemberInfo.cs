using System;

namespace ObdeTec
{
    /// <summary>
    /// 会员账户详细信息
    /// </summary>
    public class MemberInfo
    {
        /// <summary>
        /// 会员Id
        /// </summary>
        public Guid Index { get; set; }

        /// <summary>
        /// 用户名
        /// </summary>
        public string Username{ get; set; }

        /// <summary>
        /// 会员电话
        /// </summary>
        public string Phone { get; set; }

        /// <summary>
        /// 会员组名
        /// </summary>
        public string Group { get; set; }

        /// <summary>
        /// 会员组Id
        /// </summary>
        public Guid GroupId { get; set; }
        /// <summary>
        /// 缴纳保证金要求
        /// </summary>
        public decimal DepositRequried { get; set; }

        /// <summary>
        /// 保证金金额
        /// </summary>
        public decimal Deposit { get; set; }
        
       /// <summary>
       /// 保证金是否完成
       /// </summary>
        public bool DepositCompleted { get; set; }

        /// <summary>
        /// 资料认证认证
        /// </summary>
        public bool IsAuthenticated{ get; set; }
        
       /// <summary>
       /// 会员当前状态
       /// </summary>
        public MemberState State { get; set; }
        /// <summary>
        /// These three are double here, while RechargRecordInfo declares the same names as int.
        /// Copying between the two needs an explicit conversion, which drops any fractional part.
        /// </summary>
        public double AvailablTime { get; set; }
        /// <summary>
        /// Same numeric type rule as AvailablTime.
        /// </summary>
        public double SoonExpiredTime { get; set; }
        /// <summary>
        /// Same numeric type rule as AvailablTime.
        /// </summary>
        public double ExpiredTime { get; set; }
        /// <summary>
        /// 余额
        /// </summary>
        public decimal Balance { get; set; }
        /// <summary>
        /// 是否是第一次充值
        /// </summary>
        public string data
        {
            // A plain auto-property with no checks. Any string, including null, is stored as
            // given.
            get;
            // The setter is public, so any caller can overwrite the value at any time.
            set;
        }
    }
}
