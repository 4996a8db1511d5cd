// Stand-in for the car-sharing back end's Parking and Car API: finding parkings and cars, and
// commanding a rented car, which here only sets its state and records a track point
// (shared/stand-in.md). Not the real server; no car is reached.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.AspNetCore.Builder;

namespace ObdeTec.StandIn
{
    public static class CarRoutes
    {
        public static void Map(WebApplication app, Store store)
        {
            StandIn.Api(app, store, "Parking/GetParking", r => ApiResult.Success(InRectangle(r).ToArray()), false);
            StandIn.Api(app, store, "Parking/GetAvailableParking", r =>
                ApiResult.Success(InRectangle(r).Where(r.Store.HasFreeSpace).ToArray()), false);
            StandIn.Api(app, store, "Parking/GetAllParkingForUser", r =>
                ApiResult.Success(r.Store.Parkings.Select(r.Store.Counted).ToArray()), false);
            StandIn.Api(app, store, "Parking/GetParkingById", r =>
            {
                var parking = r.Store.Parking(r.Id("index"));
                return parking == null ? NoParking() : ApiResult.Success(parking);
            }, false);
            StandIn.Api(app, store, "Parking/GetParkingCar", r =>
            {
                var parking = r.Store.Parking(r.Id("index"));
                return parking == null ? NoParking() : ApiResult.Success(r.Store.Cars.Where(c => c.ParkingIndex == parking.Index).ToArray());
            }, false);
            StandIn.Api(app, store, "Parking/GetParkingByOrder", r =>
            {
                var order = r.Store.OrderOf(r.Member, r.Id("order"));
                if (order == null)
                    return OrderRoutes.NoOrder();
                var parking = r.Store.Parking(r.Store.ParkingOfOrder(order));
                return parking == null ? NoParking() : ApiResult.Success(parking);
            });

            StandIn.Api(app, store, "Car/GetCar", r =>
            {
                var vin = r["vin"];
                var car = vin != ""
                    ? r.Store.CarByVin(vin)
                    : r.Store.Car(r.Id("index"));
                return car == null ? ApiResult.Fail("Car does not exist", ApiResultStatus.NonExists) : ApiResult.Success(car);
            }, false);
            StandIn.Api(app, store, "Car/GetScheduleRules", r => ApiResult.Success(r.Store.Rules), false);
            StandIn.Api(app, store, "Car/LockCar", r => SetLock(r, r.Store.OrderOf(r.Member, r.Id("order")), true));
            StandIn.Api(app, store, "Car/UnlockCar", r => SetLock(r, r.Store.OrderOf(r.Member, r.Id("order")), false));
            StandIn.Api(app, store, "Car/VINLockCar", r => SetLock(r, CurrentOrderByVin(r), true));
            StandIn.Api(app, store, "Car/VINUnlockCar", r => SetLock(r, CurrentOrderByVin(r), false));
            StandIn.Api(app, store, "Car/TrackCar", r =>
            {
                var order = r.Store.OrderOf(r.Member, r.Id("order"));
                if (order == null)
                    return OrderRoutes.NoOrder();
                var start = r.Date("startDate") ?? DateTime.MinValue;
                var end = r.Date("endDate") ?? DateTime.MaxValue;
                return ApiResult.Success(r.Store.Tracks
                    .Where(t => t.Order == order.Index && t.Time >= start && t.Time <= end)
                    .Select(t => t.Point).ToArray());
            });
        }

        public static ApiResult NoParking() => ApiResult.Fail("Parking does not exist", ApiResultStatus.NonExists);

        private static IEnumerable<ParkingInfo> InRectangle(Req r)
        {
            double Read(string key) => double.TryParse(r[key], NumberStyles.Float, CultureInfo.InvariantCulture, out var value) ? value : double.NaN;
            double x1 = Read("startx"), x2 = Read("endx"), y1 = Read("starty"), y2 = Read("endy");
            return r.Store.Parkings
                .Where(p => p.LocationX >= Math.Min(x1, x2) && p.LocationX <= Math.Max(x1, x2)
                         && p.LocationY >= Math.Min(y1, y2) && p.LocationY <= Math.Max(y1, y2))
                .Select(r.Store.Counted);
        }

        /// <summary>
        /// The member's order in progress on the car with that VIN.
        /// </summary>
        private static OrderInfo CurrentOrderByVin(Req r)
        {
            var car = r.Store.CarByVin(r["vin"]);
            return car == null ? null : r.Store.Orders.Find(o => o.CarId == car.Index && o.MemberId == r.Member.Index
                && (o.Status == OrderStatus.InService || o.Status == OrderStatus.InReturn));
        }

        private static ApiResult SetLock(Req r, OrderInfo order, bool locked)
        {
            if (order == null)
                return OrderRoutes.NoOrder();
            if (order.Status != OrderStatus.InService && order.Status != OrderStatus.InReturn)
                return ApiResult.Fail("The car is not in use on this order", ApiResultStatus.Invalid);
            var car = r.Store.Car(order.CarId);
            car.IsLocked = locked;
            r.Store.Tracks.Add((order.Index, DateTime.Now, new CarTrackingInfo { LocationX = car.LocationX, LocationY = car.LocationY, Address = car.NowAddress, Mileage = car.Speed }));
            order.EditDate = DateTime.Now;
            return ApiResult.Success(order);
        }
    }
}
