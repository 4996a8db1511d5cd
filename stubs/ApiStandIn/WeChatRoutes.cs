// Stand-in for WeChat's OAuth service (/sns/oauth2/access_token and /sns/userinfo), written from
// its caller Client.WXGetAccessToken / WXGetUserInfo: success replies carry no errcode, which the
// caller reads as empty; failures an errcode and errmsg (shared/stand-in.md). Not the real service.
using System;
using System.Security.Cryptography;
using System.Text;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;

namespace ObdeTec.StandIn
{
    public static class WeChatRoutes
    {
        public static void Map(WebApplication app, Store store)
        {
            // appid, secret and grant_type are ignored, and a code can be exchanged any number of
            // times. WeChat checks the app's credentials and accepts each code once.
            app.MapGet("/sns/oauth2/access_token", (string code) =>
            {
                if (string.IsNullOrEmpty(code))
                    return Json(new { errcode = 40029, errmsg = "invalid code" });
                var token = Guid.NewGuid().ToString("N");
                var ids = (OpenId: "o" + Derived(code), UnionId: "u" + Derived("union:" + code));
                lock (store)
                    store.WeChatTokens[token] = ids;
                return Json(new
                {
                    access_token = token, expires_in = "7200", refresh_token = Guid.NewGuid().ToString("N"),
                    openid = ids.OpenId, scope = "snsapi_userinfo", unionid = ids.UnionId,
                });
            });
            app.MapGet("/sns/userinfo", (string access_token, string openid) =>
            {
                (string OpenId, string UnionId) ids;
                lock (store)
                    if (access_token == null || !store.WeChatTokens.TryGetValue(access_token, out ids) || (openid != null && openid != ids.OpenId))
                        return Json(new { errcode = 40001, errmsg = "invalid credential, access_token is invalid or not latest" });
                return Json(new
                {
                    nickname = "wx_" + ids.OpenId.Substring(1, 6), sex = "0", province = "", city = "", country = "CN",
                    headimgurl = "", privilege = "", unionid = ids.UnionId, openid = ids.OpenId,
                });
            });
        }

        private static string Derived(string text) =>
            Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(text)), 0, 12).ToLowerInvariant();

        private static IResult Json(object value) => Results.Content(JsonConvert.SerializeObject(value), "application/json");
    }
}
