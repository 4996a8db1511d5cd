// Example: signs a new member in through the client core, finds a car, rents it, returns it and
// asks for a WeChat payment, against the server at HOST_URL (the stand-in in stubs/).
using System;
using System.Linq;
using System.Net.Http;
using ObdeTec;
using ObdeTec.Stubs;
using ObdeTec.UserApp.Core;

// Runs one rental end to end through the shared ClientManager.Client, with each awaited reply
// feeding the next call: the phone number leads to the code, the session lists parkings, the
// chosen parking gives a car, and `order` is replaced by each reply so later calls see its newest
// status. Preferences.Init gets a MemoryPreferences before any client call. Here, hostUrl is used
// only to read the SMS inbox.
var hostUrl = Environment.GetEnvironmentVariable("HOST_URL")
    ?? throw new InvalidOperationException("Set HOST_URL to the stand-in's API, e.g. http://127.0.0.1:5080/api/");
Preferences.Init(new MemoryPreferences());
var phone = "139" + Random.Shared.Next(10000000, 99999999);

var wait = await ClientManager.Client.SendVerifyCode(phone);
Console.WriteLine($"Code sent to {phone}; next send in {wait}");
using var inbox = new HttpClient();
// The leading slash drops the base path, so an "api/" base still reads "/stub/sms/<phone>" at the
// host root. If no code was sent to that phone, the 404 makes GetStringAsync throw.
var code = await inbox.GetStringAsync(new Uri(new Uri(hostUrl), "/stub/sms/" + phone));

var signedIn = await ClientManager.Client.SignInByRegistered(phone, code, "secret", "example-device", AppType.Android);
var me = await ClientManager.Client.GetMyInfo();
Console.WriteLine($"Signed in: {me.Username} ({me.Group}), balance {FormatUtil.MoneyFormat(me.Balance)}, sign-in code kept: {signedIn.data != null}");

var parkings = await ClientManager.Client.GetParking(120.0, 30.0, 120.5, 30.5);
foreach (var p in parkings)
    Console.WriteLine($"Parking {p.Name} at {p.Address}: {p.AvailableCount} free of {p.TotalSpaces} spaces");
// First throws when no parking in the rectangle reports a free car, and the car pick on the next
// line throws in the same way.
var parking = parkings.First(p => p.AvailableCount > 0);
var car = (await ClientManager.Client.GetParkingCar(parking.Index)).First(c => c.Available);
Console.WriteLine($"Car {car.CarNum} ({car.Model}) at {car.ParkingName}");

var order = await ClientManager.Client.OrderCar(car, RentalCarType.PackTime);
Console.WriteLine($"Order {order.Index}: {order.Status}");
order = await ClientManager.Client.UseCar(car);
Console.WriteLine($"Order {order.Index}: {order.Status} since {order.StartDate:HH:mm:ss}");
order = await ClientManager.Client.LockCar(order);
Console.WriteLine($"Car locked: {(await ClientManager.Client.GetCar(car.Index)).IsLocked}");
// Last throws if no parking in the rectangle has free space.
var back = (await ClientManager.Client.GetAvailableParking(120.0, 30.0, 120.5, 30.5)).Last();
order = await ClientManager.Client.OrderReturnCar(order, back);
Console.WriteLine($"Order {order.Index}: {order.Status} to {order.ReturnAddress}");
await ClientManager.Client.ReturnCar(order);
order = await ClientManager.Client.GetOrderDetail(order.Index);
Console.WriteLine($"Order {order.Index}: {order.Status}, {FormatUtil.TimeSpanFormat(order.Rentlen)} min, cost {FormatUtil.MoneyFormat(order.Cost)}");

var payment = await ClientManager.Client.PayOrder(order, TransactionSource.Wechat);
Console.WriteLine($"Payment request ({payment.Source}, {FormatUtil.MoneyFormat(payment.Money)}): {payment.Data}");
order = await ClientManager.Client.GetOrderDetail(order.Index);
Console.WriteLine($"Order {order.Index}: {order.Status} (unpaid)");
