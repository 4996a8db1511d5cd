using System;

namespace ObdeTec
{
    /// <summary>
    /// 会员组信息
    /// </summary>
    public class MemberGroupInfo
    {
        /// <summary>
        /// 会员组Id
        /// </summary>
        public Guid Index { get; set; }
        /// <summary>
        /// 会员组名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 提前预约时间
        /// </summary>
        public virtual int PreOrderTime { get; set; }

       /// <summary>
       /// 提前还车时间
       /// </summary>
        public virtual int PreReturnTime { get; set; }

        /// <summary>
        /// 保证金要求金额
        /// </summary>
        public virtual decimal Deposit { get; set; }

        /// <summary>
        /// 特殊会员组
        /// </summary>
        public virtual bool IsSpecially { get;set;}

        /// <summary>
        /// 徽章
        /// </summary>
        public virtual decimal Cost { get;set;}

        /// <summary>
        /// 折扣
        /// </summary>
        public virtual decimal? Discount { get; set;}
 
        /// <summary>
        /// 折扣描述
        /// </summary>
        public virtual string DiscountDescribe { get; set; }

        /// <summary>
        /// 时间长度
        /// </summary>
        public virtual int TimeLength { get; set; }
        /// <summary>
        /// 有效期(分钟)
        /// </summary>
        public virtual int TimeMinute { get; set; }

        /// <summary>
        /// 时间单价
        /// </summary>
        public virtual decimal TimePrice { get; set; }
        /// <summary>
        /// 有效天数
        /// </summary>
        public virtual int Valid { get; set; }
        /// <summary>
        /// 是否启用
        /// </summary>
        public virtual bool isDefault { get; set; }
        /// <summary>
        /// 等级
        /// </summary>
        public virtual int Level { get; set; }
        /// <summary>
        /// 日租价格
        /// </summary>
        public virtual decimal DayPrice { get; set; }
        /// <summary>
        /// 紧急还车价格
        /// </summary>
        public virtual decimal EmergencyReturnPrice { get; set; }
        /// <summary>
        /// 2.0
        /// </summary>
        public virtual bool IsEnabled { get; set; }
        /// <summary>
        /// 2.0
        /// </summary>
        public virtual decimal EmergencyReturnNum { get; set; }


        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateDate { get; set; }

        /// <summary>
        /// 编辑时间
        /// </summary>
        public DateTime EditDate { get; set; }
    }
}
