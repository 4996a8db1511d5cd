// Stand-in for the car-sharing back end: builds the ASP.NET Core program that answers the
// client's API under /api/, WeChat's OAuth routes under /sns/ and the SMS inbox under /stub/sms/.
// Every reply is computed from the request and the in-memory Store. Not the real server.
using System;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace ObdeTec.StandIn
{
    public static class StandIn
    {
        public const string CookieName = "session";

        /// <summary>
        /// Builds the program; args take --urls like any ASP.NET Core program.
        /// </summary>
        public static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            var app = builder.Build();
            var store = new Store();
            AccountRoutes.Map(app, store);
            CarRoutes.Map(app, store);
            OrderRoutes.Map(app, store);
            AccountingRoutes.Map(app, store);
            WeChatRoutes.Map(app, store);
            return app;
        }

        /// <summary>
        /// Starts the program on a free loopback port and returns it with its API base address.
        /// </summary>
        public static async Task<(WebApplication App, string ApiUrl)> StartAsync()
        {
            var app = Build(new[] { "--urls", "http://127.0.0.1:0" });
            await app.StartAsync();
            return (app, app.Urls.First().TrimEnd('/') + "/api/");
        }

        /// <summary>
        /// Maps an API route for GET and POST. A handler that needs a member answers Unauthorized
        /// without a live session; the reply is the handler's ApiResult in Newtonsoft JSON.
        /// </summary>
        public static void Api(WebApplication app, Store store, string route, Func<Req, ApiResult> handler, bool needsMember = true)
        {
            app.MapMethods("/api/" + route, new[] { "GET", "POST" }, async context =>
            {
                var form = context.Request.HasFormContentType ? await context.Request.ReadFormAsync() : FormCollection.Empty;
                string json;
                lock (store)
                {
                    var req = new Req(context, form, store);
                    var result = needsMember && req.Member == null
                        ? ApiResult.Fail("Not signed in", ApiResultStatus.Unauthorized)
                        : handler(req);
                    json = JsonConvert.SerializeObject(result);
                }
                context.Response.ContentType = "application/json; charset=utf-8";
                await context.Response.WriteAsync(json);
            });
        }
    }

    /// <summary>
    /// One request as a handler sees it: its form, its session's member and the store.
    /// </summary>
    public sealed class Req
    {
        public Req(HttpContext http, IFormCollection form, Store store)
        {
            Http = http;
            Store = store;
            Form = form;
            var token = http.Request.Cookies[StandIn.CookieName];
            if (token != null && store.Sessions.TryGetValue(token, out var member))
                Member = store.Members.Find(m => m.Index == member);
        }

        public HttpContext Http { get; }
        public Store Store { get; }
        public Member Member { get; }
        public IFormCollection Form { get; }

        public string this[string key] => Form.TryGetValue(key, out var value) ? value.ToString() : "";

        public Guid Id(string key) => Guid.TryParse(this[key], out var id) ? id : Guid.Empty;

        public int Int(string key, int fallback) => int.TryParse(this[key], out var value) ? value : fallback;

        public DateTime? Date(string key) =>
            DateTime.TryParseExact(this[key], "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date) ? date : (DateTime?)null;

        /// <summary>
        /// Starts a session for the member: a random base64 token, '=' padding and all, written as is
        /// in a plain name=value cookie on path /.
        /// </summary>
        public void StartSession(Member member)
        {
            var token = Convert.ToBase64String(RandomNumberGenerator.GetBytes(16));
            Store.Sessions[token] = member.Index;
            Http.Response.Headers.Append("Set-Cookie", StandIn.CookieName + "=" + token + "; path=/");
        }
    }
}
