// Stand-in for the car-sharing back end's Account API and its SMS gateway: verification codes,
// sign-in, sessions and the member's own account (shared/stand-in.md). Not the real server.
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace ObdeTec.StandIn
{
    public static class AccountRoutes
    {
        public static void Map(WebApplication app, Store store)
        {
            // The SMS inbox: the latest code sent to a phone.
            app.MapGet("/stub/sms/{phone}", (string phone) =>
            {
                lock (store)
                    return store.Codes.TryGetValue(phone, out var code) ? Results.Text(code) : Results.NotFound();
            });

            StandIn.Api(app, store, "Account/GetClientIP", r =>
            {
                var ip = r.Http.Connection.RemoteIpAddress ?? IPAddress.Loopback;
                return ApiResult.Success<string>((ip.IsIPv4MappedToIPv6 ? ip.MapToIPv4() : ip).ToString());
            }, false);
            StandIn.Api(app, store, "Account/SendVerifyCode", SendCode, false);
            StandIn.Api(app, store, "Account/SendVerifyCodeByType", SendCode, false);
            StandIn.Api(app, store, "Account/SignIn", r =>
            {
                var member = r.Store.FindMember(r["username"]);
                if (member == null)
                    return ApiResult.Fail("Member does not exist", ApiResultStatus.NonExists);
                var byPassword = !string.IsNullOrEmpty(r["password"]) && r["password"] == member.Password;
                if (!byPassword && !r.Store.CodeMatches(member.Phone, r["verifyCode"]))
                    return ApiResult.Fail("Wrong verification code or password", ApiResultStatus.Invalid);
                r.StartSession(member);
                return ApiResult.Success(r.Store.Info(member));
            }, false);
            StandIn.Api(app, store, "Account/SignInByRegistered", r =>
            {
                if (!r.Store.CodeMatches(r["username"], r["verifyCode"]))
                    return ApiResult.Fail("Wrong verification code", ApiResultStatus.Invalid);
                var member = r.Store.FindMember(r["username"]) ?? NewMember(r);
                return SignedIn(r, member);
            }, false);
            StandIn.Api(app, store, "Account/Register", r =>
            {
                if (!r.Store.CodeMatches(r["username"], r["verifyCode"]))
                    return ApiResult.Fail("Wrong verification code", ApiResultStatus.Invalid);
                if (r.Store.FindMember(r["username"]) != null)
                    return ApiResult.Fail("Member already exists", ApiResultStatus.Exists);
                return SignedIn(r, NewMember(r));
            }, false);
            StandIn.Api(app, store, "Account/AutoLogon", r =>
            {
                var data = r["data"];
                var member = data == "" ? null : r.Store.Members.Find(m => m.SignInCode == data);
                return member == null ? ApiResult.Fail("Sign-in code is not valid", ApiResultStatus.Unauthorized) : SignedIn(r, member);
            }, false);
            StandIn.Api(app, store, "Account/SignInAuthorized", r =>
                r.Store.FindMember(r["username"]) == null
                    ? ApiResult.Fail("Member does not exist", ApiResultStatus.NonExists)
                    : ApiResult.Success("Sign-in authorized"), false);
            StandIn.Api(app, store, "Account/GetMyInfo", r => ApiResult.Success(r.Store.Info(r.Member)));
            StandIn.Api(app, store, "Account/GetMyMemberGroup", r => ApiResult.Success(r.Store.GroupOf(r.Member)));
            StandIn.Api(app, store, "Account/VerifyCookie", r => ApiResult.Success());
            StandIn.Api(app, store, "Account/SignOut", r =>
            {
                var token = r.Http.Request.Cookies[StandIn.CookieName];
                if (token != null)
                    r.Store.Sessions.Remove(token);
                return ApiResult.Success();
            }, false);
            StandIn.Api(app, store, "Account/ChangeNumber", r =>
            {
                var number = r["newNumber"];
                if (!r.Store.CodeMatches(number, r["verifyCode"]))
                    return ApiResult.Fail("Wrong verification code", ApiResultStatus.Invalid);
                if (r.Store.FindMember(number) != null)
                    return ApiResult.Fail("The number is already in use", ApiResultStatus.Exists);
                r.Member.Phone = number;
                return ApiResult.Success();
            });
            StandIn.Api(app, store, "Account/ChangePassword", r => SetPassword(r, r.Member));
            StandIn.Api(app, store, "Account/ChangePasswordByUserName", r =>
            {
                var member = r.Store.FindMember(r["userName"]);
                return member == null ? ApiResult.Fail("Member does not exist", ApiResultStatus.NonExists) : SetPassword(r, member);
            }, false);
            StandIn.Api(app, store, "Account/CancellationAccount", r =>
            {
                if (!r.Store.CodeMatches(r.Member.Phone, r["verifyCode"]))
                    return ApiResult.Fail("Wrong verification code", ApiResultStatus.Invalid);
                r.Store.Members.Remove(r.Member);
                foreach (var token in r.Store.Sessions.Where(s => s.Value == r.Member.Index).Select(s => s.Key).ToList())
                    r.Store.Sessions.Remove(token);
                return ApiResult.Success();
            });
            StandIn.Api(app, store, "Account/GetAuthentication", r =>
                r.Member.Authentication == null
                    ? ApiResult.Fail("No authentication uploaded", ApiResultStatus.NonExists)
                    : ApiResult.Success(r.Member.Authentication));
            StandIn.Api(app, store, "Account/UploadAuthentication", Upload);
        }

        private static ApiResult SendCode(Req r)
        {
            var phone = r["phone"];
            if (phone == "")
                return ApiResult.Fail("Phone number is empty", ApiResultStatus.Invalid);
            r.Store.Codes[phone] = r.Store.NewCode();
            return ApiResult.Success(TimeSpan.FromSeconds(60));
        }

        private static Member NewMember(Req r)
        {
            var member = new Member
            {
                Username = r["username"], Phone = r["username"], Password = r["password"], GroupId = r.Store.Groups[0].Index,
            };
            r.Store.Members.Add(member);
            return member;
        }

        /// <summary>
        /// Starts a session and hands out a fresh sign-in code, which AutoLogon accepts once.
        /// </summary>
        private static ApiResult SignedIn(Req r, Member member)
        {
            r.StartSession(member);
            member.SignInCode = Guid.NewGuid().ToString("N");
            return ApiResult.Success(r.Store.Info(member, member.SignInCode));
        }

        private static ApiResult SetPassword(Req r, Member member)
        {
            if (!r.Store.CodeMatches(member.Phone, r["verifyCode"]))
                return ApiResult.Fail("Wrong verification code", ApiResultStatus.Invalid);
            member.Password = r["password"];
            return ApiResult.Success();
        }

        private static ApiResult Upload(Req r)
        {
            var licence = r.Form.Files["licence"];
            var onHand = r.Form.Files["licenceOnHand"];
            if (licence == null || licence.Length == 0 || onHand == null || onHand.Length == 0)
                return ApiResult.Fail("Both licence images are needed", ApiResultStatus.ContentInvalid);
            if (!DateTime.TryParse(r["expiredDate"], CultureInfo.InvariantCulture, DateTimeStyles.None, out var expired) || !Enum.TryParse<LicenceType>(r["type"], out var type))
                return ApiResult.Fail("Expiry date or licence type is not valid", ApiResultStatus.Invalid);
            r.Member.Authentication = new MemberAuthenticationInfo
            {
                Name = r["name"], IDNumber = r["idnumber"], LicenseNum = r["licenceNumber"], ExpiredDate = expired, Type = type,
                UploadDate = DateTime.Now, AudioStatus = LicenceAuditStatus.Toaudit,
                Licence = $"{r.Member.Index:N}-{licence.FileName}", LicenceOnHand = $"{r.Member.Index:N}-{onHand.FileName}",
            };
            return ApiResult.Success(r.Member.Authentication);
        }
    }
}
