using System;

namespace ObdeTec
{
    /// <summary>
    /// 反馈信息
    /// </summary>
    public class FeedbackInfo
    {
        /// <summary>
        /// 提交时间
        /// </summary>
        public DateTime CreateDate { get; set; }
        /// <summary>
        /// 处理时间
        /// </summary>
        public DateTime EditDate { get; set; }
        /// <summary>
        /// 反馈内容
        /// </summary>
        public string Content { get; set; }
        /// <summary>
        /// 处理结果
        /// </summary>
        public string Reply { get; set; }
        /// <summary>
        /// 反馈地点
        /// </summary>
        public string Location { get; set; }

        
    }
}
