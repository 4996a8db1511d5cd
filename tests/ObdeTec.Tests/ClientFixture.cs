using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using ObdeTec.StandIn;
using ObdeTec.Stubs;
using ObdeTec.UserApp.Core;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ObdeTec.Tests
{
    /// <summary>
    /// Starts the stand-in in-process on a free loopback port and points HOST_URL at it before
    /// ClientManager is first used.
    /// </summary>
    public sealed class StandInFixture : IAsyncLifetime
    {
        private WebApplication app;

        public string ApiUrl { get; private set; }

        public async Task InitializeAsync()
        {
            (app, ApiUrl) = await StandIn.StandIn.StartAsync();
            Environment.SetEnvironmentVariable("HOST_URL", ApiUrl);
        }

        public async Task DisposeAsync() => await app.DisposeAsync();
    }

    [CollectionDefinition("Client")]
    public sealed class ClientCollection : ICollectionFixture<StandInFixture> { }

    /// <summary>
    /// Each test gets a fresh preference store handed to Preferences.Init, as the app does at start.
    /// </summary>
    [Collection("Client")]
    public abstract class ClientTestBase
    {
        private static readonly HttpClient Http = new HttpClient();

        protected ClientTestBase(StandInFixture fixture)
        {
            Fixture = fixture;
            PreferenceStore = new MemoryPreferences();
            Preferences.Init(PreferenceStore);
        }

        protected StandInFixture Fixture { get; }
        protected MemoryPreferences PreferenceStore { get; }

        protected static string NewPhone() => "137" + Random.Shared.Next(10000000, 99999999);

        /// <summary>
        /// Sends a code to the phone and reads it back from the stand-in's SMS inbox.
        /// </summary>
        protected async Task<string> SendCode(string phone)
        {
            await ClientManager.Client.SendVerifyCode(phone);
            return await Inbox(phone);
        }

        protected Task<string> Inbox(string phone) => Http.GetStringAsync(new Uri(new Uri(Fixture.ApiUrl), "/stub/sms/" + phone));

        protected async Task<MemberInfo> SignInNew()
        {
            // The code is read first: without a cookie every ClientManager.Client read builds a new client.
            var phone = NewPhone();
            var code = await SendCode(phone);
            return await ClientManager.Client.SignInByRegistered(phone, code, "secret", "test-device", AppType.Android);
        }

        protected static Task<MemberInfo> SignInDemo() => ClientManager.Client.SignIn(Store.DemoPhone, null, Store.DemoPassword);

        protected static async Task<CarInfo> FreeCar()
        {
            foreach (var parking in await ClientManager.Client.GetAllParkingForUser())
            {
                var car = (await ClientManager.Client.GetParkingCar(parking.Index)).FirstOrDefault(c => c.Available);
                if (car != null)
                    return car;
            }
            throw new InvalidOperationException("No free car");
        }

        /// <summary>
        /// Rents a free car and returns it, leaving the order waiting for payment.
        /// </summary>
        protected static async Task<OrderInfo> RentAndReturn()
        {
            var order = await ClientManager.Client.UseCar(await FreeCar());
            await ClientManager.Client.ReturnCar(order);
            return await ClientManager.Client.GetOrderDetail(order.Index);
        }
    }
}
