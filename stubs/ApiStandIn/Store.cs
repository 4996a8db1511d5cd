// Stand-in for the car-sharing back end's database: the in-memory state that the API stand-in
// serves, with the seed data made at start (shared/stand-in.md). Not the real server.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObdeTec.StandIn
{
    public sealed class Member
    {
        public Guid Index = Guid.NewGuid();
        public string Username, Phone, Password, SignInCode;
        public Guid GroupId;
        public decimal Balance, Deposit;
        public double AvailableTime;
        public MemberAuthenticationInfo Authentication;
    }

    public sealed class Store
    {
        public const string DemoPhone = "13800000000";
        public const string DemoPassword = "demo1234";
        public const int PageSize = 10;

        public readonly Random Random = new Random();
        public readonly List<Member> Members = new List<Member>();
        public readonly Dictionary<string, Guid> Sessions = new Dictionary<string, Guid>();
        public readonly Dictionary<string, string> Codes = new Dictionary<string, string>();
        public readonly List<ParkingInfo> Parkings = new List<ParkingInfo>();
        public readonly List<CarInfo> Cars = new List<CarInfo>();
        public readonly Dictionary<Guid, string> Vins = new Dictionary<Guid, string>();
        public readonly List<OrderInfo> Orders = new List<OrderInfo>();
        public readonly Dictionary<Guid, Guid> LeaseParking = new Dictionary<Guid, Guid>();
        public readonly Dictionary<Guid, Guid> ReturnParking = new Dictionary<Guid, Guid>();
        public readonly List<(Guid Order, DateTime Time, CarTrackingInfo Point)> Tracks = new List<(Guid, DateTime, CarTrackingInfo)>();
        public readonly List<MemberGroupInfo> Groups = new List<MemberGroupInfo>();
        public readonly List<TimeSuitInfo> TimeSuits = new List<TimeSuitInfo>();
        public readonly ScheduleRulesInfo Rules = new ScheduleRulesInfo
        {
            Preorder = 15, HourStep = 1, HourLease = 24, Lehour = 1, Leday = 1, DayStep = 1, Dleday = 30,
            HourPrice = 20m, DayPrice = 150m, Deposit = 500m,
        };
        public readonly AppVersionInfo Android = new AppVersionInfo { Name = "Android 1.4.0", VersionNumber = "1.4.0", Url = "/downloads/app-1.4.0.apk", IsUpdate = false };
        public readonly AppVersionInfo IOS = new AppVersionInfo { Name = "iOS 1.3.2", VersionNumber = "1.3.2", Url = "/downloads/app-1.3.2.ipa", IsUpdate = true };
        public readonly List<(Guid Member, DepositInfo Item)> Deposits = new List<(Guid, DepositInfo)>();
        public readonly List<(Guid Member, DepositRefundInfo Item)> Refunds = new List<(Guid, DepositRefundInfo)>();
        public readonly List<RechargRecordInfo> Recharges = new List<RechargRecordInfo>();
        public readonly List<(Guid Member, BalanceChangeInfo Item)> BalanceChanges = new List<(Guid, BalanceChangeInfo)>();
        public readonly List<(Guid Member, EndorsementInfo Item)> Endorsements = new List<(Guid, EndorsementInfo)>();
        public readonly List<(Guid Member, FeedbackInfo Item)> Feedbacks = new List<(Guid, FeedbackInfo)>();
        public readonly Dictionary<string, (string OpenId, string UnionId)> WeChatTokens = new Dictionary<string, (string, string)>();

        public Store()
        {
            var now = DateTime.Now;
            Groups.Add(new MemberGroupInfo
            {
                Index = Guid.NewGuid(), Name = "Standard", PreOrderTime = 15, PreReturnTime = 10, Deposit = 500m, Cost = 0m,
                TimePrice = 20m, DayPrice = 150m, EmergencyReturnPrice = 50m, Valid = 365, isDefault = true, Level = 1,
                IsEnabled = true, CreateDate = now, EditDate = now,
            });
            Groups.Add(new MemberGroupInfo
            {
                Index = Guid.NewGuid(), Name = "Gold", PreOrderTime = 30, PreReturnTime = 20, Deposit = 1000m, Cost = 99m,
                Discount = 0.9m, DiscountDescribe = "10% off every rental", TimePrice = 18m, DayPrice = 120m,
                EmergencyReturnPrice = 20m, Valid = 365, Level = 2, IsEnabled = true, CreateDate = now, EditDate = now,
            });
            TimeSuits.Add(new TimeSuitInfo { Index = Guid.NewGuid(), Name = "10 hours", Price = 150m, Timelength = 600, Valid = 30, Remark = "600 minutes in 30 days", IsEnable = true });
            TimeSuits.Add(new TimeSuitInfo { Index = Guid.NewGuid(), Name = "30 hours", Price = 400m, Timelength = 1800, Valid = 90, Remark = "1800 minutes in 90 days", IsEnable = true });

            AddParking("Lakeside", "1 Lakeside Road", 120.150, 30.270, 10);
            AddParking("Riverside", "88 River Street", 120.200, 30.250, 8);
            AddParking("North Gate", "5 North Avenue", 120.300, 30.400, 1);
            AddCar(Parkings[0], "ZJ-A10001", "LSVAA2000E0000001", true);
            AddCar(Parkings[0], "ZJ-A10002", "LSVAA2000E0000002", false);
            AddCar(Parkings[1], "ZJ-A10003", "LSVAA2000E0000003", true);
            AddCar(Parkings[1], "ZJ-A10004", "LSVAA2000E0000004", true);
            AddCar(Parkings[2], "ZJ-A10005", "LSVAA2000E0000005", true);

            var demo = new Member
            {
                Username = "demo", Phone = DemoPhone, Password = DemoPassword, GroupId = Groups[0].Index,
                Balance = 200m, Deposit = 500m, AvailableTime = 120,
            };
            Members.Add(demo);
            Deposits.Add((demo.Index, new DepositInfo { Index = Guid.NewGuid(), Member = demo.Username, Name = "Car sharing", Date = now.AddDays(-30), Change = 500m, Comment = "Deposit paid" }));
            Recharges.Add(new RechargRecordInfo
            {
                ID = Guid.NewGuid(), TimeSuitId = TimeSuits[0].Index, Name = TimeSuits[0].Name, TimeSuitMoney = TimeSuits[0].Price,
                TimeSuitTimelength = TimeSuits[0].Timelength, MemberId = demo.Index, Username = demo.Username,
                ExpiredDate = now.AddDays(20), Recharge = 600, SurplusTime = 120, AvailablTime = 120, IsEnable = true,
                CreateDate = now.AddDays(-10),
            });
            var past = new OrderInfo
            {
                Index = Guid.NewGuid(), CarId = Cars[0].Index, CarNum = Cars[0].CarNum, Username = demo.Username, MemberId = demo.Index,
                GroupID = Groups[0].Index, GroupName = Groups[0].Name, Phone = demo.Phone, Status = OrderStatus.Completed,
                CreateDate = now.AddDays(-20), EditDate = now.AddDays(-20), StartDate = now.AddDays(-20), EndDate = now.AddDays(-20).AddHours(2),
                Rentlen = 120, Rentlens = "02:00", ParkingName = Parkings[0].Name, LeaseAddress = Parkings[0].Address,
                ReturnAddress = Parkings[0].Address, Cost = 40m, ActualCost = 40m,
            };
            Orders.Add(past);
            LeaseParking[past.Index] = Parkings[0].Index;
            AddEndorsement(demo, past, "Speeding", 3, 200m, now.AddDays(-20).AddMinutes(30), "Lakeside Road");
            AddEndorsement(demo, past, "Parking on a yellow line", 0, 100m, now.AddDays(-20).AddMinutes(90), "River Street");
        }

        private void AddParking(string name, string address, double x, double y, int spaces)
        {
            Parkings.Add(new ParkingInfo { Index = Guid.NewGuid(), Name = name, Address = address, LocationX = x, LocationY = y, TotalSpaces = spaces, ChargingPiles = spaces / 2, Radius = 100, State = "Open" });
        }

        private void AddCar(ParkingInfo parking, string plate, string vin, bool available)
        {
            var car = new CarInfo
            {
                Index = Guid.NewGuid(), ParkingIndex = parking.Index, ParkingName = parking.Name, CarNum = plate, NowElectricity = 90,
                RemainderMileage = 250, Seats = 5, Model = "E-Compact", DriveType = "Electric", NowAddress = parking.Address,
                UnitPriceComment = Rules.HourPrice + " per hour", LocationX = parking.LocationX, LocationY = parking.LocationY,
                Available = available, IsLocked = true, CarState = available ? CarState.Normal : CarState.Repair,
                AvailableComments = available ? "" : "In repair",
            };
            Cars.Add(car);
            Vins[car.Index] = vin;
        }

        private void AddEndorsement(Member member, OrderInfo order, string description, int points, decimal fine, DateTime time, string road)
        {
            Endorsements.Add((member.Index, new EndorsementInfo
            {
                EndorsementId = Guid.NewGuid(), OrderId = order.Index, CarNum = order.CarNum, Description = description, Points = points,
                Fine = fine, IllegalTime = time, IllegalRoad = road, Type = EndorsementHandleType.None, Status = EndorsementHandleStatus.Pending,
            }));
        }

        public string NewCode() => Random.Next(0, 1000000).ToString("D6");

        public Member FindMember(string name) =>
            string.IsNullOrEmpty(name) ? null : Members.Find(m => m.Phone == name || m.Username == name);

        /// <summary>
        /// True when the code is the latest one sent to that phone.
        /// </summary>
        public bool CodeMatches(string phone, string code) =>
            !string.IsNullOrEmpty(code) && phone != null && Codes.TryGetValue(phone, out var latest) && latest == code;

        public MemberGroupInfo GroupOf(Member member) => Groups.Find(g => g.Index == member.GroupId) ?? Groups[0];

        public MemberInfo Info(Member member, string data = null)
        {
            var group = GroupOf(member);
            return new MemberInfo
            {
                Index = member.Index, Username = member.Username, Phone = member.Phone, Group = group.Name, GroupId = group.Index,
                DepositRequried = group.Deposit, Deposit = member.Deposit, DepositCompleted = member.Deposit >= group.Deposit,
                IsAuthenticated = member.Authentication?.AudioStatus == LicenceAuditStatus.IsPass, State = MemberState.Normal,
                AvailablTime = member.AvailableTime, Balance = member.Balance, data = data,
            };
        }

        /// <summary>
        /// The parking with its AvailableCount counted from the cars standing there.
        /// </summary>
        public ParkingInfo Counted(ParkingInfo parking)
        {
            if (parking != null)
                parking.AvailableCount = Cars.Count(c => c.ParkingIndex == parking.Index && c.Available);
            return parking;
        }

        public ParkingInfo Parking(Guid index) => Counted(Parkings.Find(p => p.Index == index));

        public CarInfo Car(Guid index) => Cars.Find(c => c.Index == index);

        public CarInfo CarByVin(string vin) => Cars.Find(c => Vins[c.Index] == vin);

        /// <summary>
        /// The parking chosen for the order's return, else the one it was rented at.
        /// </summary>
        public Guid ParkingOfOrder(OrderInfo order) =>
            ReturnParking.TryGetValue(order.Index, out var back) ? back : LeaseParking.GetValueOrDefault(order.Index);

        public bool HasFreeSpace(ParkingInfo parking) => Cars.Count(c => c.ParkingIndex == parking.Index) < parking.TotalSpaces;

        public OrderInfo OrderOf(Member member, Guid index) => Orders.Find(o => o.Index == index && o.MemberId == member.Index);

        public void LogBalance(Member member, decimal change, string comment) =>
            BalanceChanges.Add((member.Index, new BalanceChangeInfo { CreateDate = DateTime.Now, Change = change, Comment = comment }));

        /// <summary>
        /// One page of PageSize items (pages count from 1).
        /// </summary>
        public static T[] Page<T>(IEnumerable<T> items, int page) =>
            items.Skip((Math.Max(page, 1) - 1) * PageSize).Take(PageSize).ToArray();
    }
}
