/*
 * Plain holders whose lowercase property names match the fields of WeChat OAuth token and
 * user-info responses. A deserializer that matches by name can fill them directly, and every
 * field, including expires_in and sex, is kept as a string.
 */
namespace ObdeTec
{
    /// <summary>
    /// 微信授权Token
    /// </summary>
    public class WXUnionToken
    {
        public string access_token { get; set; }
        public string expires_in { get; set; }
        public string refresh_token { get; set; }
        public string openid { get; set; }
        public string scope { get; set; }
        public string unionid { get; set; }
    }

     /// <summary>
    /// 微信用户基本资料
    /// </summary>
   public class WXUserInfo
    {
        public string nickname { get; set; }
        public string sex { get; set; }
        public string province { get; set; }
        public string city { get; set; }
        public string country { get; set; }
        public string headimgurl { get; set; }
        public string privilege { get; set; }
        public string unionid { get; set; }
        public string openid { get; set; }
    }
}
