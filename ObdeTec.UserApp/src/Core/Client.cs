/*
 * Wraps one HttpClient around the service's account, parking, car, order, deposit, endorsement,
 * feedback, version and recharge endpoints. Most methods send a form-encoded POST or a GET to a
 * path relative to the base address. They read the reply body as JSON into ApiResult, then return
 * Result when IsSuccess is true or throw an Exception, usually carrying StatusMessage. Login state
 * lives in two preferences. The sign-in methods write the cookie jar to PreferencesName.Cookie,
 * which the Uri constructor restores on the next construction, and store a sign-in code that
 * GetMyInfo replays through AutoLogon when its own call fails. The payment methods first call
 * GetClientIP and add the returned address to their form.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using System.Net;
using System.Text;
using System.IO;
using System.Globalization;

namespace ObdeTec.UserApp.Core
{
	/// <summary>
	/// Http client.
	/// </summary>
	public class Client
	{    

		/// <summary>
		/// Service base address. Only the Uri constructor sets it, and the cookie-saving sign-in
		/// methods read the container's cookies under this same address before persisting them.
		/// </summary>
		private Uri uri;
		/// <summary>
		/// Handler whose cookie container carries the session between calls. The Uri constructor
		/// fills and attaches it, while the parameterless constructor builds a separate handler and
		/// never attaches this one.
		/// </summary>
		private HttpClientHandler handler = new HttpClientHandler();
		/// <summary>
		/// Initializes a new instance of the <see cref="Client"/> class.
		/// </summary>
		/// <param name="serviceUri">Service URI.</param>
		public Client(Uri serviceUri)
		{              
			// Checked before any handler or preference work, so a missing address fails without
			// touching the stored cookies.
			if(serviceUri==null)
				throw new ArgumentNullException("serviceUri");

			this.uri = serviceUri;
			// A fresh container on each construction, so the restored entries below are the only
			// cookies present before the first request.
			handler.CookieContainer = new System.Net.CookieContainer();
			// Reads the jar written by SignIn, SignInByRegistered, Register and AutoLogon. A
			// missing or empty value skips restoring and the client starts with no cookies.
			var cookie = Preferences.UserPreferences.GetString(PreferencesName.Cookie);

			if (!string.IsNullOrEmpty(cookie))
			{
				// Split on the whole "|+|" separator, so a '|' or '+' inside a value stays. A saved
				// "|+|a=1|+|b=2" yields an empty first entry, and the check below skips it.
				var cookies = cookie.Split(new[] { "|+|" }, StringSplitOptions.None);

				foreach (var item in cookies)
				{
					if (item != "")
					{
						// The name ends at the first '='; the rest, any '=' padding included, is the
						// value. Each entry is expected to contain an '='.
						var nameAndValue = item.Split(new[] { '=' }, 2);
                        // Split with a limit of two, so nameAndValue has at most two items, and
                        // nameAndValue[1] exists only when the entry held an '='.
                        Cookie c = new Cookie(nameAndValue[0], nameAndValue[1]);
                        // The saved name=value text carries no expiry, so each restored cookie
                        // gets one set 30 days from this construction, renewed every time the
                        // client is built.
                        c.Expires = DateTime.Now.AddDays(30);
						// Added under serviceUri, so the container attaches these cookies to
						// requests sent to that host and path.
						handler.CookieContainer.Add(serviceUri, c);
					}
				}
			}

            // Set before any request goes out, since an HttpClientHandler rejects property changes
            // once it has started sending.
            handler.UseCookies = true;
			HttpClient = new HttpClient(handler);
			// Relative paths such as Account/SignIn resolve against this address: a base path
			// ending in /api/ gives /api/Account/SignIn, while /api without the trailing slash
			// gives /Account/SignIn.
			HttpClient.BaseAddress = serviceUri;
		}

		/// <summary>
		/// Builds a client with no base address and its own handler, so only absolute URLs, like
		/// those WXGetAccessToken and WXGetUserInfo accept, resolve here. The uri field stays null
		/// and the handler field is not the one attached.
		/// </summary>
		public Client()
		{
			var httphandler = new HttpClientHandler();
			HttpClient = new HttpClient(httphandler);
		}

		/// <summary>
		/// Gets or sets the HTTP client.
		/// </summary>
		/// <value>The HTTP client.</value>
		protected HttpClient HttpClient { get; private set; }

		/// <summary>
		/// Asks the server for the caller's address as the server sees it. The payment methods put
		/// this value into their "ip" field. A failed result throws an Exception with no message,
		/// and that ends those payment calls before they post anything.
		/// </summary>
		public async Task<string> GetClientIP()
		{
			var response = await HttpClient.GetAsync("Account/GetClientIP");
			var json = await response.Content.ReadAsStringAsync();
			var result = JsonConvert.DeserializeObject<ApiResult<string>>(json);

			if (result.IsSuccess)
			{
				return result.Result;
			}

			throw new Exception();
		}

        public async Task<WXUnionToken> WXGetAccessToken(string url)
        {
            // The url is used as given: with the Uri constructor a relative url resolves against
            // the service base, while with the parameterless one it must be absolute.
            var response = await HttpClient.GetAsync(url);

            // Only status 200 passes. A 204, for example, has IsSuccessStatusCode true but fails
            // the second test and falls through to the fixed failure message below, as does any
            // error status.
            if (response.IsSuccessStatusCode && response.StatusCode == System.Net.HttpStatusCode.OK)
            {
                var json = await response.Content.ReadAsStringAsync();
                var j = JsonConvert.DeserializeObject<JObject>(json);
                // A reply counts as a success when "errcode" is missing or renders as an empty
                // string. Any other value is reported using the server's "errmsg" text.
                if (string.IsNullOrEmpty(j.Value<JToken>("errcode")?.ToString()))
                {
                    // The same body is parsed a second time, now into the typed token, once the
                    // errcode check has passed.
                    return JsonConvert.DeserializeObject<WXUnionToken>(json);
                }
                else
                {
                    throw new Exception(j.Value<JToken>("errmsg").ToString());
                }
            }

            throw new Exception("操作失败");
        }

        public async Task<WXUserInfo> WXGetUserInfo(string url)
        {
            // Uses the same status-code and errcode checks as WXGetAccessToken, applied to the
            // user-info reply and deserialized into WXUserInfo.
            var response = await HttpClient.GetAsync(url);

            if (response.IsSuccessStatusCode && response.StatusCode == System.Net.HttpStatusCode.OK)
            {
                var json = await response.Content.ReadAsStringAsync();
                var j = JsonConvert.DeserializeObject<JObject>(json);
                if (string.IsNullOrEmpty(j.Value<JToken>("errcode")?.ToString()))
                {
                    return JsonConvert.DeserializeObject<WXUserInfo>(json);
                }
                else
                {
                    throw new Exception(j.Value<JToken>("errmsg").ToString());
                }
            }

            throw new Exception("操作失败");
        }

        /// <summary>
        /// 使用手机号登录
        /// </summary>
        /// <param name="username"></param>
        /// <param name="verifyCode"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public async Task<MemberInfo> SignIn(string username, string verifyCode, string password)
        {
            // Sent as application/x-www-form-urlencoded, so characters such as '+' or '&' in the
            // password are percent-escaped and reach the server as typed.
            var content = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                ["username"] = username,
                ["verifyCode"] = verifyCode,
				["password"] = password,
            });
            // Any session cookie the server sets on this response is stored in the handler's
            // container, which the success branch then reads and saves.
            var response = await HttpClient.PostAsync("Account/SignIn", content);
            var json = await response.Content.ReadAsStringAsync();

            var result = JsonConvert.DeserializeObject<ApiResult<MemberInfo>>(json);
            // Only a successful sign-in saves cookies. A failure throws StatusMessage and leaves
            // the stored jar as it was.
            if (result.IsSuccess)
            {
                // Cookies are read for uri, the base address given to the constructor. Each one is
                // rendered by Cookie.ToString in its name=value form and prefixed with the
                // separator, so cookies sid=x and lang=en build "|+|sid=x|+|lang=en", which the
                // constructor splits back apart.
                var cookies = handler.CookieContainer.GetCookies(uri);
                var cookie = "";
                var enumerator = cookies.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    cookie = cookie + "|+|" + enumerator.Current.ToString();
                }
				// Overwrites the whole saved jar, so a cookie that is no longer in the container
				// is not restored on the next start.
				Preferences.UserPreferences.SetString(PreferencesName.Cookie, cookie);
                return result.Result;
            }
            throw new Exception(result.StatusMessage);
        }

		/// <summary>
		/// 登录并注册
		/// </summary>
		/// <returns>The in by registered.</returns>
		/// <param name="username">Username.</param>
		/// <param name="verifyCode">Verify code.</param>
		/// <param name="password">Password.</param>
		/// <param name="deviceId">Device identifier.</param>
		/// <param name="appType">App type.</param>
		public async Task<MemberInfo> SignInByRegistered(string username, string verifyCode, string password, string deviceId, AppType appType)
		{
			// appType is sent as its enum member name, not as its number.
			var content = new FormUrlEncodedContent(new Dictionary<string, string>
			{
				["username"] = username,
				["verifyCode"] = verifyCode,
				["password"] = password,
				["deviceId"] = deviceId,
				["appType"] = appType.ToString(),
			});
			// Posts to Account/SignInByRegistered; apart from the extra deviceId and appType
			// fields, the request is built the same way as in SignIn.
			var response = await HttpClient.PostAsync("Account/SignInByRegistered", content);
			var json = await response.Content.ReadAsStringAsync();

			var result = JsonConvert.DeserializeObject<ApiResult<MemberInfo>>(json);
			if (result.IsSuccess)
			{
				var cookies = handler.CookieContainer.GetCookies(uri);
				var cookie = "";
				var enumerator = cookies.GetEnumerator();
				while (enumerator.MoveNext())
				{
					cookie = cookie + "|+|" + enumerator.Current.ToString();
				}
				Preferences.UserPreferences.SetString(PreferencesName.Cookie, cookie);
                // Unlike SignIn, this also stores result.Result.data as the sign-in code that
                // GetMyInfo later hands to AutoLogon.
                Preferences.UserPreferences.SetString(PreferencesName.SignInCode, result.Result.data);
				return result.Result;
			}
			throw new Exception(result.StatusMessage);
		}

		/// <summary>
		/// 注册
		/// </summary>
		/// <returns>The register.</returns>
		/// <param name="username">Username.</param>
		/// <param name="verifyCode">Verify code.</param>
		/// <param name="password">Password.</param>
		/// <param name="deviceId">Device identifier.</param>
		/// <param name="appType">App type.</param>
		public async Task<ApiResult> Register(string username, string verifyCode, string password, string deviceId, AppType appType)
		{
			var content = new FormUrlEncodedContent(new Dictionary<string, string>
			{
				["username"] = username,
				["verifyCode"] = verifyCode,
				["password"] = password,
				["deviceId"] = deviceId,
				["appType"] = appType.ToString(),
			});
			var response = await HttpClient.PostAsync("Account/Register", content);
			var json = await response.Content.ReadAsStringAsync();

            // Parsed as a MemberInfo result so the success path can save cookies and the sign-in
            // code the same way SignInByRegistered does. The whole result object is returned, not
            // only its Result.
            var result = JsonConvert.DeserializeObject<ApiResult<MemberInfo>>(json);
            if (result.IsSuccess)
            {
                var cookies = handler.CookieContainer.GetCookies(uri);
                var cookie = "";
                var enumerator = cookies.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    cookie = cookie + "|+|" + enumerator.Current.ToString();
                }
                Preferences.UserPreferences.SetString(PreferencesName.Cookie, cookie);
                Preferences.UserPreferences.SetString(PreferencesName.SignInCode, result.Result.data);
                return result;
            }
			throw new Exception(result.StatusMessage);
		}

        /// <summary>
        /// 作废账号
        /// </summary>
        /// <param name="verifyCode"></param>
        /// <returns></returns>
        public async Task<ApiResult> CancellationAccount(string verifyCode)
        {
            // Sends only the verify code. Success returns the result and failure throws
            // StatusMessage; no preferences are touched here.
            var content = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                ["verifyCode"] = verifyCode 
            });
            var response = await HttpClient.PostAsync("Account/CancellationAccount", content);
            var json = await response.Content.ReadAsStringAsync();

            var result = JsonConvert.DeserializeObject<ApiResult>(json);
            if (result.IsSuccess)
            {
                return result;
            }
            throw new Exception(result.StatusMessage);
		}

        /// <summary>
        /// 更换手机号
        /// </summary>
        /// <param name="newNumber"></param>
        /// <param name="verifyCode"></param>
        /// <returns></returns>
        public async Task<ApiResult> ChangeNumber(string newNumber,string verifyCode)
        {
            // Both values go as form fields. No local state changes, so anything cached about the
            // member keeps the old number until it is fetched again.
            var content = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                ["verifyCode"] = verifyCode,
                ["newNumber"] = newNumber,
            });
            var response = await HttpClient.PostAsync("Account/ChangeNumber", content);
            var json = await response.Content.ReadAsStringAsync();

            var result = JsonConvert.DeserializeObject<ApiResult>(json);
            if (result.IsSuccess)
            {
                return result;
            }
            throw new Exception(result.StatusMessage);
        }

        /// <summary>
        /// 免登录
        /// </summary>
        /// <returns></returns>
        public async Task<MemberInfo> AutoLogon(string data)
        {
            // data carries a saved sign-in code; GetMyInfo passes the value stored under
            // PreferencesName.SignInCode.
            var content = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                ["data"] = data
            });
            var response = await HttpClient.PostAsync("Account/AutoLogon", content);
            var json = await response.Content.ReadAsStringAsync();

            var result = JsonConvert.DeserializeObject<ApiResult<MemberInfo>>(json);
            // On success the cookie jar and the sign-in code are saved again, the code replaced by
            // the one this reply returns, so the next fallback uses the newer value.
            if (result.IsSuccess)
            {
                var cookies = handler.CookieContainer.GetCookies(uri);
                var cookie = "";
                var enumerator = cookies.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    cookie = cookie + "|+|" + enumerator.Current.ToString();
                }
                Preferences.UserPreferences.SetString(PreferencesName.Cookie, cookie);
                Preferences.UserPreferences.SetString(PreferencesName.SignInCode, result.Result.data);
                return result.Result;
            }
            // Failure returns null instead of throwing, and GetMyInfo reads null as the signal to
            // throw its own exception.
            return null;
        }

        /// <summary>
        /// 登录授权
        /// </summary>
        /// <param name="username"></param>
        /// <param name="deviceId"></param>
        /// <returns></returns>
        public async Task<ApiResult> SignInAuthorized(string username, string deviceId)
        {
            var content = new FormUrlEncodedContent(new Dictionary<string, string>
            { 
                ["username"] = username,
                ["deviceId"] = deviceId
            });
            var response = await HttpClient.PostAsync("Account/SignInAuthorized", content);
            var json = await response.Content.ReadAsStringAsync();

            // The ApiResult is returned without checking IsSuccess, so this method doesn't throw
            // for a failed result and callers must test it themselves.
            return JsonConvert.DeserializeObject<ApiResult>(json);
        }

		/// <summary>
		/// 获取我的个人信息
		/// </summary>
		/// <returns></returns>
		public async Task<MemberInfo> GetMyInfo()
		{
            // A plain GET with no form fields; which member is returned depends on the cookies the
            // handler sends.
            var response = await HttpClient.GetAsync("Account/GetMyInfo");
            var json = await response.Content.ReadAsStringAsync();
            var result = JsonConvert.DeserializeObject<ApiResult<MemberInfo>>(json);
			if (result.IsSuccess)
			{
				return result.Result;
			}
            else
            {
				// A failed result falls back to the saved sign-in code before giving up. With no
				// saved code the method goes straight to the throw below.
				var signInCode = Preferences.UserPreferences.GetString(PreferencesName.SignInCode);

                if (!string.IsNullOrEmpty(signInCode))
                {
                    // Calls AutoLogon through ClientManager.Client rather than on this instance,
                    // and returns its MemberInfo in place of the failed result.
                    var autoLogonResult = await ClientManager.Client.AutoLogon(signInCode);
                    if (autoLogonResult != null)
                    {
                        return autoLogonResult;
                    }
                }
			}
			// Reached when no code was saved or AutoLogon returned null. The message comes from
			// the first GetMyInfo result, not from the auto logon.
			throw new Exception(result.StatusMessage);
		}

		/// <summary>
		/// 获取当前会员组信息
		/// </summary>
		/// <returns></returns>
        public async Task<MemberGroupInfo> GetMyMemberGroup()
		{
			// GET with no parameters; failure throws StatusMessage like most methods here.
			var response = await HttpClient.GetAsync("Account/GetMyMemberGroup");
			var json = await response.Content.ReadAsStringAsync();
            var result = JsonConvert.DeserializeObject<ApiResult<MemberGroupInfo>>(json);
			if (result.IsSuccess)
			{
				return result.Result;
			}
			throw new Exception(result.StatusMessage);
		}

        /// <summary>
        /// 检测cookie是否有效
        /// </summary>
        /// <returns></returns>
        public async Task VerifyCookie()
        {
            try
            {
                // The request, read and parse all sit inside the try. Any exception, network or
                // parse alike, is discarded by the empty catch, so the call completes normally and
                // preferences are left alone.
                var response = await HttpClient.GetAsync("Account/VerifyCookie");
                var json = await response.Content.ReadAsStringAsync();
                var result = JsonConvert.DeserializeObject<ApiResult>(json);
                if (result.IsSuccess)
                {
                    return;
                }

                // Reached only when a reply parsed and reported failure; Preferences.Clear is
                // called and nothing is thrown.
                Preferences.Clear();
            }
            catch (Exception)
            {
                
            }
            
        }

		/// <summary>
		/// 退出登陆
		/// </summary>
		public async Task SignOut()
		{
			// The empty form still gives the POST a body, with an x-www-form-urlencoded content
			// type.
			var content = new FormUrlEncodedContent(new Dictionary<string, string>
			{
			});
			var response = await HttpClient.PostAsync("Account/SignOut", content);
			var json = await response.Content.ReadAsStringAsync();

			var result = JsonConvert.DeserializeObject<ApiResult>(json);
			if (result.IsSuccess)
			{
				// Preferences are cleared only after the server confirms. A failed sign-out throws
				// and keeps them.
				Preferences.Clear();
				return;
			}
			throw new Exception(result.StatusMessage);
		}

		/// <summary>
		/// 退出登陆
		/// </summary>
		public async Task SignOutByDevice(string deviceId)
		{
			var content = new FormUrlEncodedContent(new Dictionary<string, string>
			{
				["deviceId"] = deviceId
			});
			// Posts to the same Account/SignOut path as SignOut but adds deviceId. Success and
			// failure are handled the same way.
			var response = await HttpClient.PostAsync("Account/SignOut", content);
			var json = await response.Content.ReadAsStringAsync();

			var result = JsonConvert.DeserializeObject<ApiResult>(json);
			if (result.IsSuccess)
			{
				Preferences.Clear();
				return;
			}
			throw new Exception(result.StatusMessage);
		}

		/// <summary>
		/// 获取验证码
		/// </summary>
		/// <param name="phone"></param>
		/// <returns></returns>
		public async Task<TimeSpan> SendVerifyCode(string phone)
		{
			var content = new FormUrlEncodedContent(new Dictionary<string, string>
			{
				["phone"] = phone
			});
			// Returns the server's TimeSpan Result as is. Json.NET reads a TimeSpan from a string
			// such as "00:01:00".
			var response = await HttpClient.PostAsync("Account/SendVerifyCode", content);
			var json = await response.Content.ReadAsStringAsync();

			var result = JsonConvert.DeserializeObject<ApiResult<TimeSpan>>(json);
			if (result.IsSuccess)
			{
				return result.Result;
			}
			throw new Exception(result.StatusMessage);
		}

		/// <summary>
		/// 获取验证码
		/// </summary>
		/// <param name="phone"></param>
        /// <param name="verifyType"></param>
		/// <returns></returns>
		public async Task<TimeSpan> SendVerifyCodeByType(string phone, VerifyType verifyType)
		{
			// verifyType is sent as its enum member name.
			var content = new FormUrlEncodedContent(new Dictionary<string, string>
			{
				["phone"] = phone,
                ["verifyType"] = verifyType.ToString()
			});
			var response = await HttpClient.PostAsync("Account/SendVerifyCodeByType", content);
			var json = await response.Content.ReadAsStringAsync();

			var result = JsonConvert.DeserializeObject<ApiResult<TimeSpan>>(json);
			if (result.IsSuccess)
			{
				return result.Result;
			}
			throw new Exception(result.StatusMessage);
		}


        /// <summary>
        /// 获取认证状态
        /// </summary>
        /// <returns></returns>
        public async Task<MemberAuthenticationInfo> GetAuthentication()
        {
            // GET with no parameters; the returned info describes the signed-in member's
            // authentication state as the server reports it.
            var response = await HttpClient.GetAsync("Account/GetAuthentication");
            var json = await response.Content.ReadAsStringAsync();
            var result = JsonConvert.DeserializeObject<ApiResult<MemberAuthenticationInfo>>(json);
            if (result.IsSuccess)
            {
                return result.Result;
            }

            throw new Exception(result.StatusMessage);
        }
        /// <summary>
        /// 上传认证信息
        /// </summary>
        /// <param name="licence"></param>
        /// <param name="licenceOnHand"></param>
        /// <param name="name"></param>
        /// <param name="idNumber"></param>
        /// <param name="licenceNumber"></param>
        /// <param name="expiredDate"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public async Task<MemberAuthenticationInfo> UploadAuthentication(Stream licence,Stream licenceOnHand,string name,string idNumber, string licenceNumber,DateTime expiredDate,LicenceType type)
        {
            // Builds a multipart body with two file parts from the caller's streams, followed by
            // text parts. The streams are read when the request is sent, so they must stay open
            // and positioned at the image start until the post below completes.
            var content = new MultipartFormDataContent();

			HttpContent imageContent = new StreamContent(licence);
			// Fixed file names are sent whatever the streams hold; the server sees licence.jpg and
			// licenceOnHand.jpg every time.
			content.Add(imageContent, "licence", "licence.jpg");

			HttpContent imageOnHandContent = new StreamContent(licenceOnHand);
			content.Add(imageOnHandContent, "licenceOnHand", "licenceOnHand.jpg");

			content.Add(new StringContent(name), "name");
			content.Add(new StringContent(idNumber), "idnumber");
			content.Add(new StringContent(licenceNumber), "licenceNumber");
			// Only the date goes, in yyyy-MM-dd form, and the time of day is dropped. type goes as
			// its integer value, while Register sends its enum by name.
			content.Add(new StringContent(expiredDate.ToString("yyyy-MM-dd")), "expiredDate");
			content.Add(new StringContent(((int)type).ToString()), "type");

			var response = await HttpClient.PostAsync("Account/UploadAuthentication",content);
			var json = await response.Content.ReadAsStringAsync();
			var result = JsonConvert.DeserializeObject<ApiResult<MemberAuthenticationInfo>>(json);
			if (result.IsSuccess)
			{
				return result.Result;
			}

			throw new Exception(result.StatusMessage);
		}

		/// <summary>
		/// 登录状态下修改密码-验证码
		/// </summary>
        /// <param name="verifyCode"></param>
		/// <param name="password"></param>
		/// <returns></returns>
		public async Task<bool> ChangePassword(string verifyCode, string password)
		{
			var content = new FormUrlEncodedContent(new Dictionary<string, string>
			{
                ["verifyCode"] = verifyCode,
				["password"] = password
			});
			// Sends only the code and the new password, and no user name.
			var response = await HttpClient.PostAsync("Account/ChangePassword", content);
			var json = await response.Content.ReadAsStringAsync();

			var result = JsonConvert.DeserializeObject<ApiResult>(json);
			if (result.IsSuccess)
			{
				// IsSuccess is true on this path, so the method only ever returns true; failure
				// takes the throw instead.
				return result.IsSuccess;
			}
			throw new Exception(result.StatusMessage);
		}

        /// <summary>
        /// 未登录修改密码
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="verifyCode"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public async Task<bool> ChangePasswordByUserName(string userName,string verifyCode, string password)
        {
            // Adds userName, which ChangePassword doesn't send. Otherwise it sends the same fields
            // and gives the same true-or-throw result.
            var content = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                ["userName"] = userName,
                ["verifyCode"] = verifyCode,
                ["password"] = password
            });
            var response = await HttpClient.PostAsync("Account/ChangePasswordByUserName", content);
            var json = await response.Content.ReadAsStringAsync();

            var result = JsonConvert.DeserializeObject<ApiResult>(json);
            if (result.IsSuccess)
            {
				return result.IsSuccess;
			}
			throw new Exception(result.StatusMessage);
		}

		/// <summary>
		/// 获取区域内的停靠点
		/// </summary>
		/// <param name="startx"></param>
		/// <param name="starty"></param>
		/// <param name="endx"></param>
		/// <param name="endy"></param>
		/// <returns></returns>
		public async Task<ParkingInfo[]> GetParking(double startx, double starty, double endx, double endy)
		{
			// Coordinates use the invariant culture, so the decimal separator is always '.':
			// 120.35 is sent as 120.35 and not as 120,35 under a comma-decimal locale.
			var content = new FormUrlEncodedContent(new Dictionary<string, string>
			{
				["startx"] = startx.ToString(CultureInfo.InvariantCulture),
				["starty"] = starty.ToString(CultureInfo.InvariantCulture),
				["endx"] = endx.ToString(CultureInfo.InvariantCulture),
				["endy"] = endy.ToString(CultureInfo.InvariantCulture)
			});
			var response = await HttpClient.PostAsync("Parking/GetParking", content);
			var json = await response.Content.ReadAsStringAsync();

			var result = JsonConvert.DeserializeObject<ApiResult<ParkingInfo[]>>(json);
			if (result.IsSuccess)
			{
				return result.Result;
			}
			throw new Exception(result.StatusMessage);
		}

		/// <summary>
		/// 获取所有能显示给用户的停靠点
		/// </summary>
		/// <returns></returns>
		public async Task<ParkingInfo[]> GetAllParkingForUser()
		{
			// A POST with an empty form rather than a GET; the array in Result is returned as is.
			var content = new FormUrlEncodedContent(new Dictionary<string, string>
			{
			});
			var response = await HttpClient.PostAsync("Parking/GetAllParkingForUser", content);
			var json = await response.Content.ReadAsStringAsync();

			var result = JsonConvert.DeserializeObject<ApiResult<ParkingInfo[]>>(json);
			if (result.IsSuccess)
			{
				return result.Result;
			}
			throw new Exception(result.StatusMessage);
		}

		/// <summary>
		/// 获取停靠点详情
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public async Task<ParkingInfo> GetParkingById(Guid index)
		{
			// The Guid goes in its default hyphenated form.
			var content = new FormUrlEncodedContent(new Dictionary<string, string>
			{
				["index"] = index.ToString()
			});
			var response = await HttpClient.PostAsync("Parking/GetParkingById", content);
			var json = await response.Content.ReadAsStringAsync();

			var result = JsonConvert.DeserializeObject<ApiResult<ParkingInfo>>(json);
			if (result.IsSuccess)
			{
				return result.Result;
			}
			throw new Exception(result.StatusMessage);
		}

		/// <summary>
		/// 获取车辆归还的停靠点详情
		/// </summary>
		/// <param name="order"></param>
		/// <returns></returns>
		public async Task<ParkingInfo> GetParkingByOrder(OrderInfo order)
		{
			// Only order.Index is sent, so order must not be null. The same rule holds for every
			// method below that takes an OrderInfo, CarInfo or ParkingInfo.
			var content = new FormUrlEncodedContent(new Dictionary<string, string>
			{
				["order"] = order.Index.ToString()
			});
			var response = await HttpClient.PostAsync("Parking/GetParkingByOrder", content);
			var json = await response.Content.ReadAsStringAsync();

			var result = JsonConvert.DeserializeObject<ApiResult<ParkingInfo>>(json);
			if (result.IsSuccess)
			{
				return result.Result;
			}
			throw new Exception(result.StatusMessage);
		}

        /// <summary>
        /// 获取可归还车辆的停靠点
        /// </summary>
        /// <param name="startx"></param>
        /// <param name="starty"></param>
        /// <param name="endx"></param>
        /// <param name="endy"></param>
        /// <returns></returns>
        public async Task<ParkingInfo[]> GetAvailableParking(double startx, double starty, double endx, double endy)
        {
            // Uses the same rectangle encoding as GetParking but posts to
            // Parking/GetAvailableParking.
            var content = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                ["startx"] = startx.ToString(CultureInfo.InvariantCulture),
                ["starty"] = starty.ToString(CultureInfo.InvariantCulture),
                ["endx"] = endx.ToString(CultureInfo.InvariantCulture),
                ["endy"] = endy.ToString(CultureInfo.InvariantCulture)
            });
            var response = await HttpClient.PostAsync("Parking/GetAvailableParking", content);
            var json = await response.Content.ReadAsStringAsync();

            var result = JsonConvert.DeserializeObject<ApiResult<ParkingInfo[]>>(json);
            if (result.IsSuccess)
            {
                return result.Result;
            }
            throw new Exception(result.StatusMessage);
        }

		/// <summary>
		/// 获取停靠点里面的车
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public async Task<CarInfo[]> GetParkingCar(Guid index)
		{
			// index is sent as a Guid string; the reply is parsed as an array of CarInfo.
			var content = new FormUrlEncodedContent(new Dictionary<string, string>
			{
				["index"] = index.ToString()
			});
			var response = await HttpClient.PostAsync("Parking/GetParkingCar", content);
			var json = await response.Content.ReadAsStringAsync();

			var result = JsonConvert.DeserializeObject<ApiResult<CarInfo[]>>(json);
			if (result.IsSuccess)
			{
				return result.Result;
			}
			throw new Exception(result.StatusMessage);
		}

		/// <summary>
		/// 获取车辆详情
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public async Task<CarInfo> GetCar(Guid index)
		{
			// Sends the car's Guid under "index" to Car/GetCar.
			var content = new FormUrlEncodedContent(new Dictionary<string, string>
			{
				["index"] = index.ToString()
			});
			var response = await HttpClient.PostAsync("Car/GetCar", content);
			var json = await response.Content.ReadAsStringAsync();

			var result = JsonConvert.DeserializeObject<ApiResult<CarInfo>>(json);
			if (result.IsSuccess)
			{
				return result.Result;
			}
			throw new Exception(result.StatusMessage);
		}

        /// <summary>
        /// 获取车辆详情
        /// </summary>
        /// <param name="vin"></param>
        /// <returns></returns>
        public async Task<CarInfo> GetCar(string vin)
        {
            // This overload sends "vin" instead of "index" to the same Car/GetCar path.
            var content = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                ["vin"] = vin
            });
            var response = await HttpClient.PostAsync("Car/GetCar", content);
            var json = await response.Content.ReadAsStringAsync();

            var result = JsonConvert.DeserializeObject<ApiResult<CarInfo>>(json);
            if (result.IsSuccess)
            {
                return result.Result;
            }
            throw new Exception(result.StatusMessage);
        }

		/// <summary>
		/// 使用车辆
		/// </summary>
		/// <param name="car"></param>
		/// <returns></returns>
		public async Task<OrderInfo> UseCar(CarInfo car)
		{
			// Only car.Index is sent; the returned OrderInfo is the order the server creates or
			// reports for this use.
			var content = new FormUrlEncodedContent(new Dictionary<string, string>
			{
                ["car"] = car.Index.ToString()
			});
			var response = await HttpClient.PostAsync("Car/UseCar", content);
			var json = await response.Content.ReadAsStringAsync();

			var result = JsonConvert.DeserializeObject<ApiResult<OrderInfo>>(json);
			if (result.IsSuccess)
			{
				return result.Result;
			}
			throw new Exception(result.StatusMessage);
		}

		/// <summary>
		/// Names the car through the order's Index and returns the order as the server reports it
		/// after locking.
		/// </summary>
		public async Task<OrderInfo> LockCar(OrderInfo order)
		{
			var content = new FormUrlEncodedContent(new Dictionary<string, string>
			{
				["order"] = order.Index.ToString()
			});
			var response = await HttpClient.PostAsync("Car/LockCar", content);
			var json = await response.Content.ReadAsStringAsync();

			var result = JsonConvert.DeserializeObject<ApiResult<OrderInfo>>(json);
			if (result.IsSuccess)
			{
				return result.Result;
			}
			throw new Exception(result.StatusMessage);
		}

		/// <summary>
		/// Counterpart of LockCar: it sends the same order field to Car/UnlockCar and gets the same
		/// OrderInfo result.
		/// </summary>
		public async Task<OrderInfo> UnlockCar(OrderInfo order)
		{
			var content = new FormUrlEncodedContent(new Dictionary<string, string>
			{
				["order"] = order.Index.ToString()
			});
			var response = await HttpClient.PostAsync("Car/UnlockCar", content);
			var json = await response.Content.ReadAsStringAsync();

			var result = JsonConvert.DeserializeObject<ApiResult<OrderInfo>>(json);
			if (result.IsSuccess)
			{
				return result.Result;
			}
			throw new Exception(result.StatusMessage);
		}

		/// <summary>
		/// Names the car by vin instead of by order. The reply is still parsed as an OrderInfo.
		/// </summary>
		public async Task<OrderInfo> VINLockCar(string vin)
		{
			var content = new FormUrlEncodedContent(new Dictionary<string, string>
			{
				["vin"] = vin
			});
			var response = await HttpClient.PostAsync("Car/VINLockCar", content);
			var json = await response.Content.ReadAsStringAsync();

			var result = JsonConvert.DeserializeObject<ApiResult<OrderInfo>>(json);
			if (result.IsSuccess)
			{
				return result.Result;
			}
			throw new Exception(result.StatusMessage);
		}

		/// <summary>
		/// Counterpart of VINLockCar, posting the vin to Car/VINUnlockCar.
		/// </summary>
		public async Task<OrderInfo> VINUnlockCar(string vin)
		{
			var content = new FormUrlEncodedContent(new Dictionary<string, string>
			{
				["vin"] = vin
			});
			var response = await HttpClient.PostAsync("Car/VINUnlockCar", content);
			var json = await response.Content.ReadAsStringAsync();

			var result = JsonConvert.DeserializeObject<ApiResult<OrderInfo>>(json);
			if (result.IsSuccess)
			{
				return result.Result;
			}
			throw new Exception(result.StatusMessage);
		}

		public async Task<CarTrackingInfo[]> TrackCar(OrderInfo order, DateTime? startDate, DateTime? endDate)
        {
            // order is always sent. Each date bound is optional and is left out of the form when
            // missing, not sent empty.
            var pairs = new Dictionary<string, string>();
            pairs.Add("order",order.Index.ToString());
            if (startDate.HasValue)
            {
                // The 24-hour layout includes seconds and no zone, so the DateTime's clock reading
                // is sent as it stands.
                pairs.Add("startDate", startDate.Value.ToString("yyyy-MM-dd HH:mm:ss"));

            }
            if (endDate.HasValue)
            {
				pairs.Add("endDate", endDate.Value.ToString("yyyy-MM-dd HH:mm:ss"));
            }

            var content = new FormUrlEncodedContent(pairs);
			var response = await HttpClient.PostAsync("Car/TrackCar", content);
			var json = await response.Content.ReadAsStringAsync();
			var result = JsonConvert.DeserializeObject<ApiResult<CarTrackingInfo[]>>(json);
			if (result.IsSuccess)
			{
				return result.Result;
			}
			throw new Exception(result.StatusMessage);
		}

		/// <summary>
		/// 归还车辆
		/// </summary>
		/// <param name="order">Order.</param>
		public async Task ReturnCar(OrderInfo order)
		{
			var content = new FormUrlEncodedContent(new Dictionary<string, string>
			{
				["order"] = order.Index.ToString()
			});
			// Success returns nothing; the updated order isn't read back, unlike
			// EmergencyReturnCar.
			var response = await HttpClient.PostAsync("Car/ReturnCar", content);
			var json = await response.Content.ReadAsStringAsync();

			var result = JsonConvert.DeserializeObject<ApiResult>(json);
			if (result.IsSuccess)
			{
				return;
			}
			throw new Exception(result.StatusMessage);
		}

        /// <summary>
        /// 紧急归还车辆
        /// </summary>
        /// <param name="order"></param>
        /// <returns></returns>
        public async Task<OrderInfo> EmergencyReturnCar(OrderInfo order)
        {
            var content = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                ["order"] = order.Index.ToString()
            });
            // Returns the OrderInfo from the reply, where ReturnCar returns nothing.
            var response = await HttpClient.PostAsync("Car/EmergencyReturnCar", content);
            var json = await response.Content.ReadAsStringAsync();

            var result = JsonConvert.DeserializeObject<ApiResult<OrderInfo>>(json);
            if (result.IsSuccess)
            {
                return result.Result;
            }
            throw new Exception(result.StatusMessage);
        }

		/// <summary>
		/// 租赁车辆
		/// </summary>
		/// <param name="car"></param>
		/// <param name="type"></param>
		/// <returns></returns>
		public async Task<OrderInfo> OrderCar(CarInfo car, RentalCarType type)
		{
			// type is sent as its enum member name along with the car's Guid.
			var content = new FormUrlEncodedContent(new Dictionary<string, string>
			{
				["car"] = car.Index.ToString(),
				["type"] = type.ToString()
			});

			var response = await HttpClient.PostAsync("Order/OrderCar", content);
			var json = await response.Content.ReadAsStringAsync();

			var result = JsonConvert.DeserializeObject<ApiResult<OrderInfo>>(json);
			if (result.IsSuccess)
			{
				return result.Result;
			}
			throw new Exception(result.StatusMessage);
		}

		/// <summary>
		/// 获取订单详情
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public async Task<OrderInfo> GetOrderDetail(Guid id)
		{
			// The Guid is sent under the key "id".
			var content = new FormUrlEncodedContent(new Dictionary<string, string>
			{
				["id"] = id.ToString()
			});
			var response = await HttpClient.PostAsync("Order/GetOrderDetail", content);
			var json = await response.Content.ReadAsStringAsync();

			var result = JsonConvert.DeserializeObject<ApiResult<OrderInfo>>(json);
			if (result.IsSuccess)
			{
				return result.Result;
			}
			throw new Exception(result.StatusMessage);
		}

		/// <summary>
		/// 取消订单
		/// </summary>
		/// <param name="orderId"></param>
		public async Task CancelOrder(Guid orderId)
		{
			// The Guid is sent under "order". Success returns without reading any result value,
			// and only a failure throws.
			var content = new FormUrlEncodedContent(new Dictionary<string, string>
			{
				["order"] = orderId.ToString()
			});
			var response = await HttpClient.PostAsync("Order/CancelOrder", content);
			var json = await response.Content.ReadAsStringAsync();

			var result = JsonConvert.DeserializeObject<ApiResult>(json);
			if (!result.IsSuccess)
			{
				throw new Exception(result.StatusMessage);
			}
		}

		/// <summary>
		/// 订单列表
		/// </summary>
		/// <param name="Status"></param>
		/// <param name="page"></param>
		/// <returns></returns>
        public async Task<OrderInfo[]> OrderList(string[] Status, int page)
        {
            // The whole array goes as one JSON-encoded field: {"a","b"} is sent as
            // status=["a","b"], percent-escaped, and a null array as the text null.
            var status = JsonConvert.SerializeObject(Status);
            var content = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                ["status"] = status,
                ["page"] = page.ToString()
            });
            var response = await HttpClient.PostAsync("Order/OrderList", content);
            var json = await response.Content.ReadAsStringAsync();

            var result = JsonConvert.DeserializeObject<ApiResult<OrderInfo[]>>(json);
            if (result.IsSuccess)
            {
                return result.Result;
            }
            throw new Exception(result.StatusMessage);
        }
		/// <summary>
		/// 订单记录（已取消、已完成、异常关闭）
		/// </summary>
		/// <param name="pageIndex"></param>
		/// <returns></returns>
		public async Task<OrderInfo[]> OrderPay(int? pageIndex)
		{
			// pageIndex.Value throws InvalidOperationException when pageIndex is null, before any
			// request is made, so callers must pass a page number.
			var content = new FormUrlEncodedContent(new Dictionary<string, string>
			{
				["page"] = pageIndex.Value.ToString(),
			});
			var response = await HttpClient.PostAsync("Order/OrderPay", content);
			var json = await response.Content.ReadAsStringAsync();

			var result = JsonConvert.DeserializeObject<ApiResult<OrderInfo[]>>(json);
			if (result.IsSuccess)
			{
				return result.Result;
			}
			// A failure throws an Exception with no message; StatusMessage isn't passed on.
			throw new Exception();
		}
        /// <summary>
        /// 消息
        /// </summary>
        /// <param name="Status"></param>
        /// <param name="page"></param>
        /// <returns></returns>
        public async Task<RechargRecordInfo[]> Massage(string[] Status, int page)
		{
			// Uses the same status encoding as OrderList, posts to Order/Message and parses the
			// reply as RechargRecordInfo items.
			var status = JsonConvert.SerializeObject(Status);
			var content = new FormUrlEncodedContent(new Dictionary<string, string>
			{
				["status"] = status,
				["page"] = page.ToString()
			});
			var response = await HttpClient.PostAsync("Order/Message", content);
			var json = await response.Content.ReadAsStringAsync();

			var result = JsonConvert.DeserializeObject<ApiResult<RechargRecordInfo[]>>(json);
			if (result.IsSuccess)
			{
				return result.Result;
			}
			throw new Exception(result.StatusMessage);
		}

		/// <summary>
		/// 归还车辆
		/// </summary>
		/// <param name="order"></param>
		/// <param name="parking"></param>
		/// <returns></returns>
		public async Task<OrderInfo> OrderReturnCar(OrderInfo order, ParkingInfo parking)
		{
			// The parking Guid goes under "parkingIndex".
			var content = new FormUrlEncodedContent(new Dictionary<string, string>
			{
				["order"] = order.Index.ToString(),
				["parkingIndex"] = parking.Index.ToString(),
			});
			var response = await HttpClient.PostAsync("Order/OrderReturnCar", content);
			var json = await response.Content.ReadAsStringAsync();

			var result = JsonConvert.DeserializeObject<ApiResult<OrderInfo>>(json);
			if (result.IsSuccess)
			{
				return result.Result;
			}
			throw new Exception(result.StatusMessage);
		}

		/// <summary>
		/// 取消归还车辆
		/// </summary>
		/// <param name="order"></param>
		/// <param name="parking"></param>
		/// <returns></returns>
		public async Task<OrderInfo> CancelReturnCar(OrderInfo order, ParkingInfo parking)
		{
			// Here the parking Guid goes under "parking".
			var content = new FormUrlEncodedContent(new Dictionary<string, string>
			{
				["order"] = order.Index.ToString(),
				["parking"] = parking.Index.ToString(),
			});
			var response = await HttpClient.PostAsync("Order/CancelReturnCar", content);
			var json = await response.Content.ReadAsStringAsync();

			var result = JsonConvert.DeserializeObject<ApiResult<OrderInfo>>(json);
			if (result.IsSuccess)
			{
				return result.Result;
			}
			throw new Exception(result.StatusMessage);
		}

		/// <summary>
		/// 支付订单
		/// </summary>
		/// <param name="order"></param>
		/// <returns></returns>
		public async Task<TransactionInfo> PayOrder(OrderInfo order, TransactionSource source)
		{
			// source is sent as its integer value.
			var pairs = new Dictionary<string, string>()
			{
				["order"] = order.Index.ToString(),
				["source"] = ((int)source).ToString(),
			};

			// Awaited before the request is built, so when GetClientIP throws, no payment request
			// is sent.
			pairs.Add("ip", await GetClientIP());

			var content = new FormUrlEncodedContent(pairs);
			var response = await HttpClient.PostAsync("Order/PayOrder", content);
			var json = await response.Content.ReadAsStringAsync();
			// Any exception from parsing or from the failure branch is rethrown as a new plain
			// Exception carrying only the message. Callers see one exception type, and the inner
			// type and stack trace are not kept.
			try
			{
				var result = JsonConvert.DeserializeObject<ApiResult<TransactionInfo>>(json);
				if (result.IsSuccess)
				{
					return result.Result;
				}
				throw new Exception(result.StatusMessage);
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message);
			}
		}

		/// <summary>
		/// Sends only the order and fetches no client address. Failures are rewrapped as in
		/// PayOrder.
		/// </summary>
		public async Task PayOrderByBalance(OrderInfo order)
		{
			var content = new FormUrlEncodedContent(new Dictionary<string, string>
			{
				["order"] = order.Index.ToString()
			});
			var response = await HttpClient.PostAsync("Order/PayOrderByBalance", content);
			var json = await response.Content.ReadAsStringAsync();
			try
			{
				var result = JsonConvert.DeserializeObject<ApiResult>(json);
				if (result.IsSuccess)
				{
					return;
				}
				throw new Exception(result.StatusMessage);
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message);
			}
		}

		/// <summary>
		/// Same shape as PayOrderByBalance, posting to Order/PayOrderByAvailableTime.
		/// </summary>
		public async Task PayOrderByAvailableTime(OrderInfo order)
		{
			var content = new FormUrlEncodedContent(new Dictionary<string, string>
			{
				["order"] = order.Index.ToString()
			});
			var response = await HttpClient.PostAsync("Order/PayOrderByAvailableTime", content);
			var json = await response.Content.ReadAsStringAsync();
			try
			{
				var result = JsonConvert.DeserializeObject<ApiResult>(json);
				if (result.IsSuccess)
				{
					return;
				}
				throw new Exception(result.StatusMessage);
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message);
			}
		}

		/// <summary>
		/// GET with no parameters. A failure throws an Exception without StatusMessage.
		/// </summary>
		public async Task<ScheduleRulesInfo> GetScheduleRules()
		{
			var response = await HttpClient.GetAsync("Car/GetScheduleRules");
			var json = await response.Content.ReadAsStringAsync();
			var result = JsonConvert.DeserializeObject<ApiResult<ScheduleRulesInfo>>(json);
			if (result.IsSuccess)
			{
				return result.Result;
			}

			throw new Exception();
		}

		/// <summary>
		/// 押金记录
		/// </summary>
		/// <param name="date"></param>
		/// <param name="size"></param>
		/// <returns></returns>
		public async Task<DepositInfo[]> GetDeposits(DateTime? date = null, int? size = null)
		{
			// Both filters are optional, so a call with no arguments posts an empty form.
			var pairs = new Dictionary<string, string>();
			if (date != null)
			{
				pairs.Add("date", date.Value.ToString("yyyy-MM-dd HH:mm:ss"));
			}

			if (size != null)
			{
				pairs.Add("size", size.Value.ToString());
			}

			var content = new FormUrlEncodedContent(pairs);
			var response = await HttpClient.PostAsync("Deposit/GetDeposits", content);
			var json = await response.Content.ReadAsStringAsync();

			var result = JsonConvert.DeserializeObject<ApiResult<DepositInfo[]>>(json);
			if (result.IsSuccess)
			{
				return result.Result;
			}
			throw new Exception(result.StatusMessage);
		}

		/// <summary>
		/// 支付押金
		/// </summary>
		/// <param name="source"></param>
		/// <returns></returns>
		public async Task<TransactionInfo> PayDeposits(TransactionSource source)
		{
			// Unlike PayOrder, source is sent here as its enum member name, followed by the client
			// address.
			var pairs = new Dictionary<string, string>()
			{
				["source"] = source.ToString(),
			};

			pairs.Add("ip", await GetClientIP());

			var content = new FormUrlEncodedContent(pairs);
			var response = await HttpClient.PostAsync("Deposit/PayDeposit", content);
			var json = await response.Content.ReadAsStringAsync();
			var result = JsonConvert.DeserializeObject<ApiResult<TransactionInfo>>(json);
			if (result.IsSuccess)
			{
				return result.Result;
			}
			throw new Exception(result.StatusMessage);
		}

		/// <summary>
		/// 申请退款
		/// </summary>
		/// <returns></returns>
		public async Task BackDeposit()
		{
			var content = new FormUrlEncodedContent(new Dictionary<string, string>
			{
			});
			var response = await HttpClient.PostAsync("Deposit/BackDeposit", content);
			var json = await response.Content.ReadAsStringAsync();
			// Parsed as a TransactionInfo result, but only IsSuccess is read and nothing is
			// returned.
			var result = JsonConvert.DeserializeObject<ApiResult<TransactionInfo>>(json);
			if (!result.IsSuccess)
			{
				throw new Exception(result.StatusMessage);
			}
		}

		/// <summary>
		/// 押金退款记录
		/// </summary>
		/// <param name="date"></param>
		/// <param name="size"></param>
		/// <returns></returns>
		public async Task<DepositRefundInfo[]> GetDepositRefunds(DateTime? date = null, int? size = null)
		{
			// Uses the same optional date and size encoding as GetDeposits, posting to
			// Deposit/GetDepositRefunds.
			var pairs = new Dictionary<string, string>();
			if (date != null)
			{
				pairs.Add("date", date.Value.ToString("yyyy-MM-dd HH:mm:ss"));
			}

			if (size != null)
			{
				pairs.Add("size", size.Value.ToString());
			}

			var content = new FormUrlEncodedContent(pairs);
			var response = await HttpClient.PostAsync("Deposit/GetDepositRefunds", content);
			var json = await response.Content.ReadAsStringAsync();

			var result = JsonConvert.DeserializeObject<ApiResult<DepositRefundInfo[]>>(json);
			if (result.IsSuccess)
			{
				return result.Result;
			}
			throw new Exception(result.StatusMessage);
		}

		/// <summary>
		/// Posts an empty form. Success returns nothing and failure throws StatusMessage.
		/// </summary>
		public async Task CancelDepositRefund()
		{
			var content = new FormUrlEncodedContent(new Dictionary<string, string>
			{
			});
			var response = await HttpClient.PostAsync("Deposit/CancelDepositRefund", content);
			var json = await response.Content.ReadAsStringAsync();
			var result = JsonConvert.DeserializeObject<ApiResult>(json);
			if (result.IsSuccess)
			{
				return;
			}
			throw new Exception(result.StatusMessage);
		}

		public async Task ExchangeMemberByDeposit(Guid memberGroup)
		{
			// The member group's Guid is the only field sent.
			var content = new FormUrlEncodedContent(new Dictionary<string, string>
			{
				["memberGroup"] = memberGroup.ToString()
			});
			var response = await HttpClient.PostAsync("Deposit/ExchangeMemberByDeposit", content);
			var json = await response.Content.ReadAsStringAsync();
			var result = JsonConvert.DeserializeObject<ApiResult>(json);
			if (result.IsSuccess)
			{
				return;
			}
			throw new Exception(result.StatusMessage);
		}

		/// <summary>
		/// 获取事故单列表
		/// </summary>
		/// <param name="Status"></param>
		/// <param name="page"></param>
		/// <returns></returns>
		public async Task<EndorsementInfo[]> GetEndorsements(EndorsementHandleStatus[] Status, int page)
		{
			// page always goes in. Each status becomes its own indexed field holding the integer
			// value, so two statuses with values 1 and 3 give status[0]=1 and status[1]=3. A null
			// or empty array sends only page.
			var pairs = new Dictionary<string, string>();
			pairs.Add("page", page.ToString());
			if (Status != null)
			{
				for (int i = 0; i < Status.Length; i++)
				{
					pairs.Add($"status[{i}]", ((int)Status[i]).ToString());
				}
			}

			var content = new FormUrlEncodedContent(pairs);
			var response = await HttpClient.PostAsync("Endorsement/GetEndorsements", content);
			var json = await response.Content.ReadAsStringAsync();

			var result = JsonConvert.DeserializeObject<ApiResult<EndorsementInfo[]>>(json);
			if (result.IsSuccess)
			{
				return result.Result;
			}
			throw new Exception(result.StatusMessage);
		}

		public async Task<EndorsementInfo> GetEndorsement(Guid id)
		{
			// The Guid is sent under "id".
			var content = new FormUrlEncodedContent(new Dictionary<string, string>
			{
				["id"] = id.ToString()
			});
			var response = await HttpClient.PostAsync("Endorsement/GetEndorsement", content);
			var json = await response.Content.ReadAsStringAsync();
			var result = JsonConvert.DeserializeObject<ApiResult<EndorsementInfo>>(json);
			if (result.IsSuccess)
			{
				return result.Result;
			}
			throw new Exception(result.StatusMessage);
		}

		public async Task HandleEndorsement(Guid id, EndorsementHandleType type)
		{
			// type is sent as its integer value, beside the endorsement's Guid.
			var content = new FormUrlEncodedContent(new Dictionary<string, string>
			{
				["id"] = id.ToString(),
				["type"] = ((int)type).ToString()
			});
			var response = await HttpClient.PostAsync("Endorsement/HandleEndorsement", content);
			var json = await response.Content.ReadAsStringAsync();

			var result = JsonConvert.DeserializeObject<ApiResult>(json);
			if (result.IsSuccess)
			{
				return;
			}
			throw new Exception(result.StatusMessage);
		}

		/// <summary>
		/// 自行处理事故单
		/// </summary>
		/// <returns>The endorsement.</returns>
		/// <param name="id">Identifier.</param>
		public async Task SelfEndorsement(Guid id)
		{
			// The Guid is sent under "id". Success returns nothing.
			var content = new FormUrlEncodedContent(new Dictionary<string, string>
			{
				["id"] = id.ToString()
			});
			var response = await HttpClient.PostAsync("Endorsement/SelfEndorsement", content);
			var json = await response.Content.ReadAsStringAsync();

			var result = JsonConvert.DeserializeObject<ApiResult>(json);
			if (result.IsSuccess)
			{
				return;
			}
			throw new Exception(result.StatusMessage);
		}

		/// <summary>
		/// 支付事故单
		/// </summary>
		/// <param name="source"></param>
		/// <param name="id"></param>
		/// <returns></returns>
		public async Task<TransactionInfo> PayEndorsement(TransactionSource source, Guid id)
		{
			// source is sent by enum member name and the endorsement Guid under "endorsement",
			// with the client address added before posting.
			var pairs = new Dictionary<string, string>()
			{
				["source"] = source.ToString(),
                ["endorsement"] = id.ToString()
			};

			pairs.Add("ip", await GetClientIP());

			var content = new FormUrlEncodedContent(pairs);
			var response = await HttpClient.PostAsync("Endorsement/PayEndorsement", content);
			var json = await response.Content.ReadAsStringAsync();
			var result = JsonConvert.DeserializeObject<ApiResult<TransactionInfo>>(json);
			if (result.IsSuccess)
			{
				return result.Result;
			}
			throw new Exception(result.StatusMessage);
		}

		/// <summary>
		/// 意见反馈首页
		/// </summary>
		/// <returns></returns>
		public async Task<FeedbackInfo[]> GetFeedbacks(DateTime? date = null, int? count = null)
		{
			// Both filters are optional. The limit is sent as "count", while GetDeposits uses
			// "size".
			var pairs = new Dictionary<string, string>();
			if (date != null)
			{
				pairs.Add("date", date.Value.ToString("yyyy-MM-dd HH:mm:ss"));
			}

			if (count != null)
			{
				pairs.Add("count", count.Value.ToString());
			}

			var content = new FormUrlEncodedContent(pairs);
			var response = await HttpClient.PostAsync("Feedback/List", content);
			var json = await response.Content.ReadAsStringAsync();

			var result = JsonConvert.DeserializeObject<ApiResult<FeedbackInfo[]>>(json);
			if (result.IsSuccess)
			{
				return result.Result;
			}
			throw new Exception(result.StatusMessage);
		}

		/// <summary>
		/// 提交反馈（包括意见建议和故障投诉）
		/// </summary>
		/// <param name="content"></param>
		/// <returns></returns>
		public async Task<FeedbackInfo> CreateFeedback(string content)
		{
			// The form is held in ctx because the parameter already takes the name content.
			var ctx = new FormUrlEncodedContent(new Dictionary<string, string>
			{
				["content"] = content,
			});
			var response = await HttpClient.PostAsync("Feedback/Create", ctx);
			var json = await response.Content.ReadAsStringAsync();
			var result = JsonConvert.DeserializeObject<ApiResult<FeedbackInfo>>(json);
			if (result.IsSuccess)
			{
				return result.Result;
			}
			throw new Exception(result.StatusMessage);
		}

		/// <summary>
		/// 提交故障投诉（新增位置参数）
		/// </summary>
		/// <param name="content"></param>
		/// <param name="location"></param>
		/// <returns></returns>
		public async Task<FeedbackInfo> CreateFeedbackFault(string content, string location)
		{
			// Posts to the same Feedback/Create path as CreateFeedback, with an extra location
			// field.
			var ctx = new FormUrlEncodedContent(new Dictionary<string, string>
			{
				["content"] = content,
				["location"] = location
			});
			var response = await HttpClient.PostAsync("Feedback/Create", ctx);
			var json = await response.Content.ReadAsStringAsync();
			var result = JsonConvert.DeserializeObject<ApiResult<FeedbackInfo>>(json);
			if (result.IsSuccess)
			{
				return result.Result;
			}
			throw new Exception(result.StatusMessage);
		}

		/// <summary>
		/// 升级检查(android or wp)
		/// </summary>
		/// <returns></returns>
		public async Task<AppVersionInfo> GetAppVersion()
		{
			// GET with no parameters. A failure throws an Exception without StatusMessage.
			var response = await HttpClient.GetAsync("AppVersion/GetAppVersion");
			var json = await response.Content.ReadAsStringAsync();
			var result = JsonConvert.DeserializeObject<ApiResult<AppVersionInfo>>(json);
			if (result.IsSuccess)
			{
				return result.Result;
			}

			throw new Exception();
		}

        /// <summary>
        /// 升级检查(ios)
        /// </summary>
        /// <returns></returns>
        public async Task<AppVersionInfo> GetAppVersionForIOS()
        {
            // Same as GetAppVersion, but against the AppVersion/GetAppVersionForIOS path.
            var response = await HttpClient.GetAsync("AppVersion/GetAppVersionForIOS");
            var json = await response.Content.ReadAsStringAsync();
            var result = JsonConvert.DeserializeObject<ApiResult<AppVersionInfo>>(json);
            if (result.IsSuccess)
            {
                return result.Result;
            }

            throw new Exception();
        }

		/// <summary>
		/// rechargrecord
		/// </summary>
		/// <returns></returns>
		public async Task<MemberGroupInfo[]> GetMemberGroup()
		{
			// GET with no parameters; returns the member group array, or throws an Exception with
			// no message on failure.
			var response = await HttpClient.GetAsync("RechargRecord/GetMemberGroup");
			var json = await response.Content.ReadAsStringAsync();
			var result = JsonConvert.DeserializeObject<ApiResult<MemberGroupInfo[]>>(json);
			if (result.IsSuccess)
			{
				return result.Result;
			}

			throw new Exception();
		}

		/// <summary>
		/// 获取时间套餐列表
		/// </summary>
		/// <returns></returns>
		public async Task<TimeSuitInfo[]> GetTimeSuit()
		{
			// GET with no parameters; failure throws an Exception with no message.
			var response = await HttpClient.GetAsync("RechargRecord/GetTimeSuit");
			var json = await response.Content.ReadAsStringAsync();
			var result = JsonConvert.DeserializeObject<ApiResult<TimeSuitInfo[]>>(json);
			if (result.IsSuccess)
			{
				return result.Result;
			}

			throw new Exception();
		}

		/// <summary>
		/// 会员费支付
		/// </summary>
		/// <param name="memberGroup"></param>
		/// <param name="source"></param>
		/// <returns></returns>
		public async Task<TransactionInfo> PayRechargRecordByMember(Guid memberGroup, TransactionSource source)
		{
			// The member group Guid and source, sent by name, go first, then the client address.
			var pairs = new Dictionary<string, string>()
			{
				["memberGroup"] = memberGroup.ToString(),
                ["source"] = source.ToString()
			};

			pairs.Add("ip", await GetClientIP());

			var content = new FormUrlEncodedContent(pairs);
			var response = await HttpClient.PostAsync("RechargRecord/PayRechargRecordByMember", content);
			var json = await response.Content.ReadAsStringAsync();
			var result = JsonConvert.DeserializeObject<ApiResult<TransactionInfo>>(json);
			if (result.IsSuccess)
			{
				return result.Result;
			}
			throw new Exception(result.StatusMessage);
		}
		/// <summary>
		/// 时长套餐支付
		/// </summary>
		/// <param name="timeSuit"></param>
		/// <param name="source"></param>
		/// <returns></returns>
		public async Task<TransactionInfo> PayRechargRecordByUser(Guid timeSuit, TransactionSource source)
		{
			// The time suit Guid and source, sent by name, then the client address.
			var pairs = new Dictionary<string, string>()
			{
				["timeSuit"] = timeSuit.ToString(),
				["source"] = source.ToString()
			};

			pairs.Add("ip", await GetClientIP());

			var content = new FormUrlEncodedContent(pairs);
			var response = await HttpClient.PostAsync("RechargRecord/PayRechargRecordByUser", content);
			var json = await response.Content.ReadAsStringAsync();
			var result = JsonConvert.DeserializeObject<ApiResult<TransactionInfo>>(json);
			if (result.IsSuccess)
			{
				return result.Result;
			}
			throw new Exception(result.StatusMessage);
		}

		public async Task<TransactionInfo> PayRechargRecordByBalance(TransactionSource source, decimal cost)
		{
			// cost uses the invariant culture, so 12.5m is sent as 12.5 in every locale.
			var pairs = new Dictionary<string, string>()
			{
				["cost"] = cost.ToString(CultureInfo.InvariantCulture),
				["source"] = source.ToString()
			};

			pairs.Add("ip", await GetClientIP());

			var content = new FormUrlEncodedContent(pairs);
			var response = await HttpClient.PostAsync("RechargRecord/PayRechargRecordByBalance", content);
			var json = await response.Content.ReadAsStringAsync();
			var result = JsonConvert.DeserializeObject<ApiResult<TransactionInfo>>(json);
			if (result.IsSuccess)
			{
				return result.Result;
			}
			throw new Exception(result.StatusMessage);
		}
		/// <summary>
		/// 获取指定用户充值记录 以及交易明细
		/// </summary>
		/// <param name="pageIndex"></param>
		/// <returns></returns>
		public async Task<RechargRecordInfo[]> GetRechargRecordInfoByUser(int? pageIndex)
		{
			// pageIndex must have a value, since .Value throws on null before any request. Failure
			// throws an Exception with no message.
			var content = new FormUrlEncodedContent(new Dictionary<string, string>
			{
				["page"] = pageIndex.Value.ToString()
			});
			var response = await HttpClient.PostAsync("RechargRecord/GetRechargRecordInfoByUser", content);
			var json = await response.Content.ReadAsStringAsync();
			var result = JsonConvert.DeserializeObject<ApiResult<RechargRecordInfo[]>>(json);
			if (result.IsSuccess)
			{
				return result.Result;
			}
			throw new Exception();
		}
        /// <summary>
        /// 获取指定用户充值记录 以及交易明细
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <returns></returns>
        public async Task<BalanceChangeInfo[]> GetBalanceChangeInfo(int? pageIndex)
        {
            // Uses the same page rule as GetRechargRecordInfoByUser, but parses the reply as
            // BalanceChangeInfo items.
            var content = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                ["page"] = pageIndex.Value.ToString()
            });
            var response = await HttpClient.PostAsync("RechargRecord/GetBalanceChangeInfo", content);
            var json = await response.Content.ReadAsStringAsync();
            var result = JsonConvert.DeserializeObject<ApiResult<BalanceChangeInfo[]>>(json);
            if (result.IsSuccess)
            {
                return result.Result;
            }
            throw new Exception();
        }
        /// <summary>
        /// 获取指定用户充值记录 以及交易明细
        /// </summary>
        /// <returns></returns>
        public async Task<RechargRecordInfo[]> GetRechargRecordByType()
		{
			// GET with no parameters; failure throws an Exception with no message.
			var response = await HttpClient.GetAsync("RechargRecord/GetRechargRecordByType");
			var json = await response.Content.ReadAsStringAsync();
			var result = JsonConvert.DeserializeObject<ApiResult<RechargRecordInfo[]>>(json);
			if (result.IsSuccess)
			{
				return result.Result;
			}
			throw new Exception();
		}


		public async Task<TransactionInfo> TestPay(TransactionSource source)
		{
			// Sends only source, as an integer, plus the client address to Order/TestPayOrder; no
			// order is named. Failures are rewrapped as in PayOrder.
			var pairs = new Dictionary<string, string>()
			{
				["source"] = ((int)source).ToString(),
			};

			pairs.Add("ip", await GetClientIP());
			var content = new FormUrlEncodedContent(pairs);
			var response = await HttpClient.PostAsync("Order/TestPayOrder", content);
			var json = await response.Content.ReadAsStringAsync();
			try
			{
				var result = JsonConvert.DeserializeObject<ApiResult<TransactionInfo>>(json);
				if (result.IsSuccess)
				{
					return result.Result;
				}
				throw new Exception(result.StatusMessage);
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message);
			}
		}
	}
}
