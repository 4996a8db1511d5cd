/*
 * Holds app-wide settings: the API base address, taken from the HOST_URL environment variable or a
 * fixed fallback, and payment identifiers.
 */
namespace ObdeTec.UserApp.Core
{
    public static class AppConsts
    {
        /// <summary>
        /// Read once, when the class is first used, so later changes to HOST_URL are not seen.
        /// </summary>
        public static readonly string HostUrl = System.Environment.GetEnvironmentVariable("HOST_URL") ?? "https://api.shop.example/api/";
        public const string WechatAppId = "YOUR_WECHAT_APP_ID";
        public const string WechatAppKey = "YOUR_WECHAT_APP_KEY";
        public const string WechatPartnerId = "YOUR_WECHAT_PARTNER_ID";
        public const bool AlipaySandbox = false;
    }
}
