using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using ObdeTec.StandIn;
using ObdeTec.UserApp.Core;
using Xunit;

namespace ObdeTec.Tests
{
    /// <summary>
    /// One test a job of shared/jobs.md, each through Preferences.Init and ClientManager.
    /// </summary>
    [Collection("Client")]
    public class JobTests : ClientTestBase
    {
        /// <summary>
        /// VIN the Store seeds for car ZJ-A10001 at Lakeside, which is seeded as available.
        /// </summary>
        private const string FirstVin = "LSVAA2000E0000001";

        public JobTests(StandInFixture fixture) : base(fixture) { }

        [Fact]
        public async Task PhoneSignInKeepsAndRestoresTheSession()
        {
            // Signs in with a code and a null password; the code comes from the SMS inbox.
            await ClientManager.Client.SendVerifyCodeByType(Store.DemoPhone, VerifyType.SignIn);
            var member = await ClientManager.Client.SignIn(Store.DemoPhone, await Inbox(Store.DemoPhone), null);
            Assert.Equal(Store.DemoPhone, member.Phone);
            // The saved cookie is "|+|session=" and the raw token. The token is 16 random bytes in
            // base64: 16 = 5·3 + 1, so it takes 24 characters ending in "==". The next line checks
            // that the padding survives the round trip.
            Assert.StartsWith("|+|session=", PreferenceStore.GetString(PreferencesName.Cookie));
            Assert.EndsWith("==", PreferenceStore.GetString(PreferencesName.Cookie));

            // A second Client on the same host URL has no session of its own, so getting the same
            // member back shows that VerifyCookie restored the session from the stored cookie.
            var restored = new Client(new Uri(AppConsts.HostUrl));
            await restored.VerifyCookie();
            Assert.Equal(member.Index, (await restored.GetMyInfo()).Index);
            await restored.SignOutByDevice("test-device");
            // Signing out is expected to delete the stored cookie, not just the server's session.
            Assert.Null(PreferenceStore.GetString(PreferencesName.Cookie));
            var ex = await Assert.ThrowsAsync<Exception>(() => restored.GetMyInfo());
            Assert.Equal("Not signed in", ex.Message);
        }

        [Fact]
        public async Task RegisterThenSignInAgainWithoutASession()
        {
            var phone = NewPhone();
            var code = await SendCode(phone);
            var registered = await ClientManager.Client.Register(phone, code, "secret", "test-device", AppType.IOS);
            Assert.True(registered.IsSuccess);
            // Registering alone is expected to leave a sign-in code in the preferences.
            Assert.False(string.IsNullOrEmpty(PreferenceStore.GetString(PreferencesName.SignInCode)));

            var member = await ClientManager.Client.SignInByRegistered(phone, await SendCode(phone), "secret", "test-device", AppType.IOS);
            Assert.Equal(phone, member.Phone);
            // member.data is the code handed back at sign-in. Using it once signs in; the second
            // call gives null, so the code is good for one use.
            var auto = await ClientManager.Client.AutoLogon(member.data);
            Assert.Equal(member.Index, auto.Index);
            Assert.Null(await ClientManager.Client.AutoLogon(member.data));

            PreferenceStore.SetString(PreferencesName.Cookie, "|+|session=stale");
            var info = await new Client(new Uri(AppConsts.HostUrl)).GetMyInfo();
            Assert.Equal(member.Index, info.Index);
            Assert.Equal(info.data, PreferenceStore.GetString(PreferencesName.SignInCode));
            Assert.NotEqual(auto.data, info.data);
        }

        [Fact]
        public async Task OwnAccountChangesNumberAndPasswordThenCancels()
        {
            var member = await SignInNew();
            Assert.Equal(member.Phone, (await ClientManager.Client.GetMyInfo()).Phone);
            Assert.Equal(member.GroupId, (await ClientManager.Client.GetMyMemberGroup()).Index);
            // Another device is allowed to sign in for the same phone.
            Assert.True((await ClientManager.Client.SignInAuthorized(member.Phone, "other-device")).IsSuccess);

            var number = NewPhone();
            // Each change needs a code sent to the new number, so every step calls
            // SendCode(number) again. Each change is then checked by signing in with the new
            // password.
            await ClientManager.Client.ChangeNumber(number, await SendCode(number));
            Assert.Equal(number, (await ClientManager.Client.GetMyInfo()).Phone);
            Assert.True(await ClientManager.Client.ChangePassword(await SendCode(number), "second"));
            Assert.Equal(member.Index, (await ClientManager.Client.SignIn(number, null, "second")).Index);
            Assert.True(await ClientManager.Client.ChangePasswordByUserName(number, await SendCode(number), "third"));
            await ClientManager.Client.SignIn(number, null, "third");

            await ClientManager.Client.CancellationAccount(await SendCode(number));
            // Once the account is cancelled, signing in with the last password is expected to fail
            // with "Member does not exist".
            var ex = await Assert.ThrowsAsync<Exception>(() => ClientManager.Client.SignIn(number, null, "third"));
            Assert.Equal("Member does not exist", ex.Message);
        }

        [Fact]
        public async Task WeChatSignInReadsTokenAndProfile()
        {
            var root = new Uri(Fixture.ApiUrl).GetLeftPart(UriPartial.Authority);
            var token = await ClientManager.LoginClient.WXGetAccessToken(
                $"{root}/sns/oauth2/access_token?appid={AppConsts.WechatAppId}&secret={AppConsts.WechatAppKey}&code=abc&grant_type=authorization_code");
            var again = await ClientManager.LoginClient.WXGetAccessToken($"{root}/sns/oauth2/access_token?code=abc");
            Assert.Equal(token.openid, again.openid);
            Assert.NotEqual(token.access_token, again.access_token);

            var user = await ClientManager.LoginClient.WXGetUserInfo($"{root}/sns/userinfo?access_token={token.access_token}&openid={token.openid}");
            Assert.Equal(token.openid, user.openid);
            Assert.Equal(token.unionid, user.unionid);
        }

        [Fact]
        public async Task LicenceUploadIsStoredForTheMember()
        {
            await SignInNew();
            // The time of day is set on purpose: the upload is expected to keep only the date, so
            // 13:45 comes back as midnight.
            var expires = new DateTime(2030, 5, 17, 13, 45, 0);
            var uploaded = await ClientManager.Client.UploadAuthentication(new MemoryStream(new byte[] { 1, 2 }), new MemoryStream(new byte[] { 3 }),
                "Li Lei", "330100199001011234", "D-12345", expires, LicenceType.C2);
            Assert.Equal(LicenceType.C2, uploaded.Type);
            Assert.Equal(expires.Date, uploaded.ExpiredDate);
            // A fresh upload starts as awaiting audit.
            Assert.Equal(LicenceAuditStatus.Toaudit, uploaded.AudioStatus);

            var read = await ClientManager.Client.GetAuthentication();
            Assert.Equal(("Li Lei", "330100199001011234", "D-12345"), (read.Name, read.IDNumber, read.LicenseNum));
            Assert.EndsWith("licenceOnHand.jpg", read.LicenceOnHand);
        }

        [Fact]
        public async Task FindsParkings()
        {
            var all = await ClientManager.Client.GetAllParkingForUser();
            // The Store seeds three parkings: Lakeside, Riverside and North Gate.
            Assert.Equal(3, all.Length);
            // The corners are given as east, north, west, south. The rectangle is x 120.1 to
            // 120.25 and y 30.2 to 30.3. It holds Lakeside (120.150, 30.270) and Riverside
            // (120.200, 30.250) but not North Gate (120.300, 30.400). The check expects the same
            // parkings in the same order as the full list.
            var inRectangle = await ClientManager.Client.GetParking(120.25, 30.3, 120.1, 30.2);
            Assert.Equal(all.Where(p => p.LocationX < 120.25).Select(p => p.Index), inRectangle.Select(p => p.Index));
            var available = await ClientManager.Client.GetAvailableParking(120, 30, 121, 31);
            // North Gate has one space and one seeded car standing in it, so it is expected not to
            // count as available.
            Assert.DoesNotContain(available, p => p.Name == "North Gate");

            var parking = await ClientManager.Client.GetParkingById(all[0].Index);
            var cars = await ClientManager.Client.GetParkingCar(parking.Index);
            Assert.All(cars, c => Assert.Equal(parking.Index, c.ParkingIndex));
            // AvailableCount is counted from the cars at the parking that are available, so it
            // must match the car list just read.
            Assert.Equal(cars.Count(c => c.Available), parking.AvailableCount);

            await SignInNew();
            var order = await ClientManager.Client.OrderCar(await FreeCar(), RentalCarType.PackTime);
            Assert.Equal(order.ParkingName, (await ClientManager.Client.GetParkingByOrder(order)).Name);
            // Cancelling frees the car for the tests that run later on the shared Store.
            await ClientManager.Client.CancelOrder(order.Index);
        }

        [Fact]
        public async Task LooksCarsUpAndReadsTheRules()
        {
            // GetCar takes either a VIN string or a car Guid; both must name the same car.
            var byVin = await ClientManager.Client.GetCar(FirstVin);
            var byId = await ClientManager.Client.GetCar(byVin.Index);
            Assert.Equal(byVin.CarNum, byId.CarNum);
            var rules = await ClientManager.Client.GetScheduleRules();
            Assert.True(rules.HourPrice > 0 && rules.DayPrice > rules.HourPrice);
        }

        [Fact]
        public async Task RentsACar()
        {
            await SignInDemo();
            var car = await FreeCar();
            var cancelled = await ClientManager.Client.OrderCar(car, RentalCarType.PackCar);
            // A booking starts as PreOrder, and the next line expects the car to be held (no
            // longer available) until the booking is cancelled.
            Assert.Equal((OrderStatus.PreOrder, RentalCarType.PackCar), (cancelled.Status, cancelled.RentalCarType));
            Assert.False((await ClientManager.Client.GetCar(car.Index)).Available);
            await ClientManager.Client.CancelOrder(cancelled.Index);
            Assert.Equal(OrderStatus.Canceled, (await ClientManager.Client.GetOrderDetail(cancelled.Index)).Status);

            var order = await ClientManager.Client.OrderCar(car, RentalCarType.PackTime);
            // Booking again and then UseCar on the same car is expected to give an in-service
            // order, which replaces the booking's result.
            order = await ClientManager.Client.UseCar(car);
            Assert.Equal(OrderStatus.InService, order.Status);
            // Listing PreOrder and InService orders is expected to put this order first on page 1.
            Assert.Equal(order.Index, (await ClientManager.Client.OrderList(new[] { "PreOrder", "InService" }, 1)).First().Index);
            await ClientManager.Client.ReturnCar(order);
            // After the return, the page from OrderPay is expected to list the cancelled booking
            // and not the returned order.
            Assert.Contains(await ClientManager.Client.OrderPay(1), o => o.Index == cancelled.Index);
            Assert.DoesNotContain(await ClientManager.Client.OrderPay(1), o => o.Index == order.Index);
            // The seeded recharge record of the demo member uses the "10 hours" time suit.
            Assert.Contains(await ClientManager.Client.Massage(null, 1), r => r.Name == "10 hours");
        }

        [Fact]
        public async Task ControlsTheCar()
        {
            await SignInNew();
            var car = await ClientManager.Client.GetCar(FirstVin);
            var order = await ClientManager.Client.UseCar(car);
            await ClientManager.Client.LockCar(order);
            Assert.True((await ClientManager.Client.GetCar(car.Index)).IsLocked);
            await ClientManager.Client.UnlockCar(order);
            Assert.False((await ClientManager.Client.GetCar(car.Index)).IsLocked);
            // Locking by VIN is expected to find the running order for that car and return it.
            Assert.Equal(order.Index, (await ClientManager.Client.VINLockCar(FirstVin)).Index);
            Assert.True((await ClientManager.Client.GetCar(car.Index)).IsLocked);
            await ClientManager.Client.VINUnlockCar(FirstVin);
            Assert.False((await ClientManager.Client.GetCar(car.Index)).IsLocked);
            // With no time bounds the track of this order is expected to hold four points.
            Assert.Equal(4, (await ClientManager.Client.TrackCar(order, null, null)).Length);
            // Returning the car frees FirstVin again for other tests.
            await ClientManager.Client.ReturnCar(order);
        }

        [Fact]
        public async Task ReturnsTheCar()
        {
            await SignInNew();
            var order = await ClientManager.Client.UseCar(await FreeCar());
            // Picks a return parking other than the one the car was rented at, so that moving the
            // car can be seen.
            var back = (await ClientManager.Client.GetAvailableParking(120, 30, 121, 31)).First(p => p.Name != order.ParkingName);
            order = await ClientManager.Client.OrderReturnCar(order, back);
            Assert.Equal((OrderStatus.InReturn, back.Address), (order.Status, order.ReturnAddress));
            // Cancelling the return request is expected to put the order back in service; it is
            // then requested again.
            order = await ClientManager.Client.CancelReturnCar(order, back);
            Assert.Equal(OrderStatus.InService, order.Status);
            order = await ClientManager.Client.OrderReturnCar(order, back);
            await ClientManager.Client.ReturnCar(order);
            order = await ClientManager.Client.GetOrderDetail(order.Index);
            Assert.Equal(OrderStatus.InPayment, order.Status);
            // The car is expected to stand at the parking chosen for the return, not where it was
            // rented.
            Assert.Equal(back.Index, (await ClientManager.Client.GetCar(order.CarId)).ParkingIndex);

            var emergency = await ClientManager.Client.EmergencyReturnCar(await ClientManager.Client.UseCar(await FreeCar()));
            var group = await ClientManager.Client.GetMyMemberGroup();
            Assert.Equal(OrderStatus.InPayment, emergency.Status);
            // An emergency return is expected to cost what the earlier quick rental cost plus the
            // group's EmergencyReturnPrice. Both rentals last only moments, so their base costs
            // are expected to match.
            Assert.Equal(order.Cost + group.EmergencyReturnPrice, emergency.Cost);
        }

        [Fact]
        public async Task PaysForOrders()
        {
            var ip = await ClientManager.Client.GetClientIP();
            Assert.Equal("127.0.0.1", ip);
            var before = await SignInDemo();
            var order = await RentAndReturn();
            // Starting a WeChat payment only creates a payment for the order's cost, with the
            // client IP in its data. The order stays InPayment until it is paid by balance below.
            var payment = await ClientManager.Client.PayOrder(order, TransactionSource.Wechat);
            Assert.Equal((TransactionSource.Wechat, order.Cost), (payment.Source, payment.Money));
            Assert.Contains("ip=" + ip, payment.Data);
            Assert.Equal(OrderStatus.InPayment, (await ClientManager.Client.GetOrderDetail(order.Index)).Status);
            // TestPay is expected to ask for 0.01 whatever the source.
            Assert.Equal(0.01m, (await ClientManager.Client.TestPay(TransactionSource.Alipay)).Money);

            await ClientManager.Client.PayOrderByBalance(order);
            Assert.Equal(OrderStatus.Completed, (await ClientManager.Client.GetOrderDetail(order.Index)).Status);
            // before is the member read at sign-in, so the balance must drop by exactly the order
            // cost. The newest balance change must be that cost as a negative amount.
            Assert.Equal(before.Balance - order.Cost, (await ClientManager.Client.GetMyInfo()).Balance);
            Assert.Equal(-order.Cost, (await ClientManager.Client.GetBalanceChangeInfo(1)).First().Change);

            var byTime = await RentAndReturn();
            await ClientManager.Client.PayOrderByAvailableTime(byTime);
            // Paying by time is expected to take the order's Rentlen from the member's available
            // time; both count minutes.
            Assert.Equal(before.AvailablTime - byTime.Rentlen, (await ClientManager.Client.GetMyInfo()).AvailablTime);
        }

        [Fact]
        public async Task HandlesTheDeposit()
        {
            await SignInNew();
            // A new member is expected to owe the full 500 deposit.
            Assert.Equal(500m, (await ClientManager.Client.PayDeposits(TransactionSource.Alipay)).Money);
            var groups = await ClientManager.Client.GetMemberGroup();

            await SignInDemo();
            // The demo member has one seeded deposit of 500, dated 30 days back. With a date 60
            // days back, the list is expected to be empty.
            Assert.Equal(500m, (await ClientManager.Client.GetDeposits()).Single().Change);
            Assert.Empty(await ClientManager.Client.GetDeposits(DateTime.Now.AddDays(-60)));
            // The demo member already holds 500 against a required 500, so nothing more is due.
            Assert.Equal(0m, (await ClientManager.Client.PayDeposits(TransactionSource.Wechat)).Money);
            await ClientManager.Client.BackDeposit();
            // Refunds start Pending, and cancelling one is expected to mark it Cancel rather than
            // remove it.
            Assert.Equal(DepositRefundStatus.Pending, (await ClientManager.Client.GetDepositRefunds(size: 1)).Single().Status);
            await ClientManager.Client.CancelDepositRefund();
            Assert.Equal(DepositRefundStatus.Cancel, (await ClientManager.Client.GetDepositRefunds(size: 1)).Single().Status);

            var gold = groups.Single(g => g.Deposit > 500m);
            // Gold needs a 1000 deposit and the demo member holds 500, so the switch is refused.
            // Standard, at 500, is allowed.
            var ex = await Assert.ThrowsAsync<Exception>(() => ClientManager.Client.ExchangeMemberByDeposit(gold.Index));
            Assert.Equal("The deposit does not cover this group", ex.Message);
            var standard = groups.Single(g => g.Deposit == 500m);
            await ClientManager.Client.ExchangeMemberByDeposit(standard.Index);
            Assert.Equal(standard.Name, (await ClientManager.Client.GetMyInfo()).Group);
        }

        [Fact]
        public async Task HandlesEndorsements()
        {
            await SignInDemo();
            var pending = await ClientManager.Client.GetEndorsements(new[] { EndorsementHandleStatus.Pending }, 1);
            // The demo member is seeded with two pending endorsements on the past order.
            Assert.Equal(2, pending.Length);
            var first = await ClientManager.Client.GetEndorsement(pending[0].EndorsementId);
            Assert.Equal(pending[0].Fine, (await ClientManager.Client.PayEndorsement(TransactionSource.Wechat, first.EndorsementId)).Money);

            await ClientManager.Client.HandleEndorsement(first.EndorsementId, EndorsementHandleType.Agent);
            first = await ClientManager.Client.GetEndorsement(first.EndorsementId);
            // Choosing agent handling is expected to move the endorsement to Processing and set a
            // deal time.
            Assert.Equal((EndorsementHandleType.Agent, EndorsementHandleStatus.Processing), (first.Type, first.Status));
            Assert.NotNull(first.DealTime);
            await ClientManager.Client.SelfEndorsement(pending[1].EndorsementId);
            Assert.Equal(EndorsementHandleType.Manually, (await ClientManager.Client.GetEndorsement(pending[1].EndorsementId)).Type);
            // After both are handled, none stay pending.
            Assert.Empty(await ClientManager.Client.GetEndorsements(new[] { EndorsementHandleStatus.Pending }, 1));
        }

        [Fact]
        public async Task SendsFeedback()
        {
            await SignInNew();
            var created = await ClientManager.Client.CreateFeedback("Seat was dirty");
            Assert.Equal("Seat was dirty", created.Content);
            var fault = await ClientManager.Client.CreateFeedbackFault("Brake noise", "88 River Street");
            Assert.Equal("88 River Street", fault.Location);
            // Feedback is expected newest first, so the fault comes before the first note.
            Assert.Equal(new[] { "Brake noise", "Seat was dirty" }, (await ClientManager.Client.GetFeedbacks()).Select(f => f.Content));
            Assert.Single(await ClientManager.Client.GetFeedbacks(count: 1));
            // Empty content is refused with this message.
            var ex = await Assert.ThrowsAsync<Exception>(() => ClientManager.Client.CreateFeedback(""));
            Assert.Equal("Feedback content is empty", ex.Message);
        }

        [Fact]
        public async Task ChecksForAppUpdates()
        {
            var android = await ClientManager.Client.GetAppVersion();
            var ios = await ClientManager.Client.GetAppVersionForIOS();
            Assert.False(string.IsNullOrEmpty(android.VersionNumber));
            // Android and iOS are expected to point at different download addresses.
            Assert.NotEqual(android.Url, ios.Url);
        }

        [Fact]
        public async Task BuysMembershipsTimeSuitsAndBalance()
        {
            var groups = await ClientManager.Client.GetMemberGroup();
            var suits = await ClientManager.Client.GetTimeSuit();
            await SignInDemo();
            // Gold is the only group with a cost.
            var gold = groups.Single(g => g.Cost > 0);
            Assert.Equal(gold.Cost, (await ClientManager.Client.PayRechargRecordByMember(gold.Index, TransactionSource.Alipay)).Money);
            var payment = await ClientManager.Client.PayRechargRecordByUser(suits[1].Index, TransactionSource.Unionpay);
            Assert.Equal((TransactionSource.Unionpay, suits[1].Price), (payment.Source, payment.Money));
            // A balance top-up is expected to charge exactly the amount asked for, here 30.5.
            Assert.Equal(30.5m, (await ClientManager.Client.PayRechargRecordByBalance(TransactionSource.Wechat, 30.5m)).Money);

            var records = await ClientManager.Client.GetRechargRecordInfoByUser(1);
            // The payments above only start payments, so the list is expected to hold just the
            // seeded record for the first time suit.
            Assert.Equal(suits[0].Index, records.Single().TimeSuitId);
            Assert.Equal(records.Single().ID, (await ClientManager.Client.GetRechargRecordByType()).Single().ID);
            Assert.NotNull(await ClientManager.Client.GetBalanceChangeInfo(1));
        }

        [Fact]
        public void FormatsTimesAndMoney()
        {
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            // Minutes below ten are padded to two digits: 7 gives "07".
            Assert.Equal("07", FormatUtil.TimeSpanFormat(7));
            Assert.Equal("42", FormatUtil.TimeSpanFormat(42));
            Assert.Equal("3.00", FormatUtil.MoneyFormat(3m));
            // Money is rounded to two places: 3.456 gives "3.46".
            Assert.Equal("3.46", FormatUtil.MoneyFormat(3.456m));
            CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("de-DE");
            // The point stays a '.' even in de-DE, which would write "3,46".
            Assert.Equal("3.46", FormatUtil.MoneyFormat(3.456m));
        }

        [Fact]
        public void ApiResultsReadBackAsTheClientReadsThem()
        {
            var json = JsonConvert.SerializeObject(ApiResult.Success(new MemberInfo { Phone = "13700000000" }, "welcome"));
            // Checks that a result written with ApiResult.Success reads back as the typed
            // ApiResult<MemberInfo> the client parses.
            var read = JsonConvert.DeserializeObject<ApiResult<MemberInfo>>(json);
            Assert.Equal((true, "welcome", "13700000000"), (read.IsSuccess, read.StatusMessage, read.Result.Phone));

            read = JsonConvert.DeserializeObject<ApiResult<MemberInfo>>(JsonConvert.SerializeObject(ApiResult.Fail("gone", ApiResultStatus.NonExists)));
            Assert.Equal((false, ApiResultStatus.NonExists, "gone"), (read.IsSuccess, read.Status, read.StatusMessage));
            // A failed result carries no Result, so it reads back as null.
            Assert.Null(read.Result);
        }
    }
}
