using System;

namespace ObdeTec
{
    /// <summary>
    /// 会员认证数据
    /// </summary>
    public class MemberAuthenticationInfo
    {
        /// <summary>
        /// 姓名
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 身份证
        /// </summary>
        public string IDNumber { get; set; }

       /// <summary>
       /// 驾驶证编号
       /// </summary>
        public string LicenseNum { get; set; }
        /// <summary>
        /// 驾驶证图片路径
        /// </summary>
        public string Licence { get; set; }
       /// <summary>
       /// 手持驾驶证图片路径
       /// </summary>
        public string LicenceOnHand { get; set; }
        
       /// <summary>
       /// 上传日期
       /// </summary>
        public DateTime UploadDate { get; set; }
       /// <summary>
       /// 有效日期
       /// </summary>
        public DateTime ExpiredDate { get; set; }
       /// <summary>
       /// 驾照类型
       /// </summary>
        public LicenceType Type { get; set; }
        /// <summary>
        /// 审核状态
        /// </summary>
        public LicenceAuditStatus AudioStatus { get; set; }
       /// <summary>
       /// 认证备注
       /// </summary>
        public string Remarks { get; set; }

    }
}
