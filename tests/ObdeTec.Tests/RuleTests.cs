using System;
using System.Linq;
using System.Threading.Tasks;
using ObdeTec.StandIn;
using ObdeTec.UserApp.Core;
using Xunit;

namespace ObdeTec.Tests
{
    /// <summary>
    /// The rules, branches and error paths that the jobs rest on.
    /// </summary>
    [Collection("Client")]
    public class RuleTests : ClientTestBase
    {
        public RuleTests(StandInFixture fixture) : base(fixture) { }

        [Fact]
        public async Task WrongCodeOrUnknownMemberThrowsTheServersMessage()
        {
            var unknown = await Assert.ThrowsAsync<Exception>(() => ClientManager.Client.SignIn(NewPhone(), "123456", null));
            // The server's message text becomes the exception message unchanged.
            Assert.Equal("Member does not exist", unknown.Message);

            var phone = NewPhone();
            // Picks a code that cannot match the one sent: if the sent code is "000000" the test
            // uses "111111", otherwise "000000".
            var wrong = await SendCode(phone) == "000000" ? "111111" : "000000";
            var ex = await Assert.ThrowsAsync<Exception>(() => ClientManager.Client.SignInByRegistered(phone, wrong, "secret", "d", AppType.Android));
            Assert.Equal("Wrong verification code", ex.Message);
            ex = await Assert.ThrowsAsync<Exception>(() => ClientManager.Client.SignIn(Store.DemoPhone, wrong, "not-the-password"));
            Assert.Equal("Wrong verification code or password", ex.Message);
            // A failed sign-in must leave no cookie stored.
            Assert.Null(PreferenceStore.GetString(PreferencesName.Cookie));
        }

        [Fact]
        public async Task DeadSessionIsClearedByVerifyCookieAndSignOut()
        {
            // Plants a session the server does not know, plus a sign-in code, so the test can show
            // both are wiped.
            PreferenceStore.SetString(PreferencesName.Cookie, "|+|session=dead");
            PreferenceStore.SetString(PreferencesName.SignInCode, "old");
            // VerifyCookie against the dead session must remove both the stored cookie and the
            // sign-in code.
            await new Client(new Uri(AppConsts.HostUrl)).VerifyCookie();
            Assert.Null(PreferenceStore.GetString(PreferencesName.Cookie));
            Assert.Null(PreferenceStore.GetString(PreferencesName.SignInCode));

            PreferenceStore.SetString(PreferencesName.Cookie, "|+|session=dead");
            PreferenceStore.SetString(PreferencesName.SignInCode, "old");
            // SignOut is expected to clear the same two entries even though the session is already
            // dead.
            await new Client(new Uri(AppConsts.HostUrl)).SignOut();
            Assert.Null(PreferenceStore.GetString(PreferencesName.Cookie));
            Assert.Null(PreferenceStore.GetString(PreferencesName.SignInCode));
        }

        [Fact]
        public async Task GetMyInfoWithAStaleCookieAndNoSignInCodeThrows()
        {
            PreferenceStore.SetString(PreferencesName.Cookie, "|+|session=stale");
            // A stale cookie with no sign-in code to fall back on ends in "Not signed in" rather
            // than a result.
            var ex = await Assert.ThrowsAsync<Exception>(() => new Client(new Uri(AppConsts.HostUrl)).GetMyInfo());
            Assert.Equal("Not signed in", ex.Message);
        }

        [Fact]
        public async Task WeChatErrcodeThrowsItsErrmsg()
        {
            var root = new Uri(Fixture.ApiUrl).GetLeftPart(UriPartial.Authority);
            var ex = await Assert.ThrowsAsync<Exception>(() => ClientManager.LoginClient.WXGetAccessToken(root + "/sns/oauth2/access_token?code="));
            Assert.Equal("invalid code", ex.Message);
            ex = await Assert.ThrowsAsync<Exception>(() => ClientManager.LoginClient.WXGetUserInfo(root + "/sns/userinfo?access_token=unknown&openid=o1"));
            // Only the prefix is fixed; the rest of the message may vary.
            Assert.StartsWith("invalid credential", ex.Message);
        }

        [Fact]
        public async Task GetEndorsementsFiltersByTheStatusesItSends()
        {
            await SignInDemo();
            var all = await ClientManager.Client.GetEndorsements(null, 1);
            Assert.True(all.Length >= 2);
            foreach (var status in all.Select(e => e.Status).Distinct())
            {
                // Rejected is sent alongside each status, and the final assertion shows it matches
                // nothing. The filtered list must therefore equal exactly the entries of that
                // status, in the same order.
                var filtered = await ClientManager.Client.GetEndorsements(new[] { status, EndorsementHandleStatus.Rejected }, 1);
                Assert.Equal(all.Where(e => e.Status == status).Select(e => e.EndorsementId), filtered.Select(e => e.EndorsementId));
            }
            Assert.Empty(await ClientManager.Client.GetEndorsements(new[] { EndorsementHandleStatus.Rejected }, 1));
        }

        [Fact]
        public async Task OrderInTheWrongStateOrWithoutBalanceThrows()
        {
            await SignInNew();
            // A rented and returned car leaves the order InPayment, and a new member has no
            // balance.
            var order = await RentAndReturn();
            var ex = await Assert.ThrowsAsync<Exception>(() => ClientManager.Client.CancelOrder(order.Index));
            // Cancelling is allowed only from PreOrder.
            Assert.Equal("The order is InPayment, not PreOrder", ex.Message);
            ex = await Assert.ThrowsAsync<Exception>(() => ClientManager.Client.PayOrderByBalance(order));
            Assert.Equal("Not enough balance", ex.Message);
            // The failed payment must not move the order out of InPayment.
            Assert.Equal(OrderStatus.InPayment, (await ClientManager.Client.GetOrderDetail(order.Index)).Status);
        }

        [Fact]
        public async Task TrackCarWithAndWithoutDates()
        {
            await SignInNew();
            var order = await ClientManager.Client.UseCar(await FreeCar());
            await ClientManager.Client.LockCar(order);
            await ClientManager.Client.UnlockCar(order);
            var now = DateTime.Now;
            // Lock and unlock give two track entries, and null bounds leave the range open.
            Assert.Equal(2, (await ClientManager.Client.TrackCar(order, null, null)).Length);
            Assert.Equal(2, (await ClientManager.Client.TrackCar(order, now.AddHours(-1), now.AddHours(1))).Length);
            // A start an hour ahead or an end an hour back excludes both entries.
            Assert.Empty(await ClientManager.Client.TrackCar(order, now.AddHours(1), null));
            Assert.Empty(await ClientManager.Client.TrackCar(order, null, now.AddHours(-1)));
            await ClientManager.Client.ReturnCar(order);
        }

        [Fact]
        public void ApiResultFactoriesGiveTheirDefaults()
        {
            // Success defaults to Successful with no message, Fail to Failed; a status or value
            // passed in replaces the default.
            Assert.Equal((true, ApiResultStatus.Successful, (string)null), Parts(ApiResult.Success()));
            Assert.Equal((true, ApiResultStatus.Successful, "done"), Parts(ApiResult.Success("done")));
            Assert.Equal((true, ApiResultStatus.Expired, (string)null), Parts(ApiResult.Success(ApiResultStatus.Expired)));
            var typed = ApiResult.Success(5, ApiResultStatus.OrderNotCompleted);
            Assert.Equal((true, ApiResultStatus.OrderNotCompleted, (string)null, 5), (typed.IsSuccess, typed.Status, typed.StatusMessage, typed.Result));
            Assert.Equal((false, ApiResultStatus.Failed, "no"), Parts(ApiResult.Fail("no")));
            var failed = ApiResult.Fail(7, "partial");
            Assert.Equal((false, ApiResultStatus.Failed, "partial", 7), (failed.IsSuccess, failed.Status, failed.StatusMessage, failed.Result));
        }

        /// <summary>
        /// Flattens the three fields into a tuple so one Assert.Equal compares them all.
        /// </summary>
        private static (bool, ApiResultStatus, string) Parts(ApiResult result) => (result.IsSuccess, result.Status, result.StatusMessage);
    }
}
