namespace ObdeTec
{
    /// <summary>
    /// 版本信息模型数据
    /// </summary>
    public class AppVersionInfo
    {
        /// <summary>
        ///  版本名
        /// </summary>
        public virtual string Name { get; set; }
        /// <summary>
        /// 版本号
        /// </summary>
        public virtual string VersionNumber { get; set; }
        /// <summary>
        /// 下载URL
        /// </summary>
        public virtual string Url { get; set; }
        /// <summary>
        /// 是否强制更新
        /// </summary>
        public virtual bool IsUpdate { get; set; }
    }
}
