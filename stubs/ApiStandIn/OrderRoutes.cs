// Stand-in for the car-sharing back end's Order API and the Car routes that move an order
// through its states: order, use, return, cancel, lists, and payment from balance or minutes
// (shared/stand-in.md). Not the real server.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Newtonsoft.Json;

namespace ObdeTec.StandIn
{
    public static class OrderRoutes
    {
        public static void Map(WebApplication app, Store store)
        {
            StandIn.Api(app, store, "Order/OrderCar", r =>
            {
                var car = r.Store.Car(r.Id("car"));
                if (car == null || !car.Available)
                    return ApiResult.Fail("The car is not available", ApiResultStatus.Invalid);
                Enum.TryParse<RentalCarType>(r["type"], out var type);
                return ApiResult.Success(Take(r, car, OrderStatus.PreOrder, type));
            });
            StandIn.Api(app, store, "Car/UseCar", r =>
            {
                var car = r.Store.Car(r.Id("car"));
                if (car == null)
                    return ApiResult.Fail("Car does not exist", ApiResultStatus.NonExists);
                var order = r.Store.Orders.Find(o => o.CarId == car.Index && o.MemberId == r.Member.Index && o.Status == OrderStatus.PreOrder);
                if (order == null && !car.Available)
                    return ApiResult.Fail("The car is not available", ApiResultStatus.Invalid);
                order = order ?? Take(r, car, OrderStatus.InService, RentalCarType.PackTime);
                order.Status = OrderStatus.InService;
                order.StartDate = order.EditDate = DateTime.Now;
                car.CarState = CarState.Lease;
                return ApiResult.Success(order);
            });
            StandIn.Api(app, store, "Order/GetOrderDetail", r =>
            {
                var order = r.Store.OrderOf(r.Member, r.Id("id"));
                return order == null ? NoOrder() : ApiResult.Success(order);
            });
            StandIn.Api(app, store, "Order/CancelOrder", r => InState(r, OrderStatus.PreOrder, order =>
            {
                order.Status = OrderStatus.Canceled;
                order.EditDate = DateTime.Now;
                var car = r.Store.Car(order.CarId);
                car.Available = true;
                return ApiResult.Success();
            }));
            StandIn.Api(app, store, "Order/OrderList", r =>
            {
                var names = JsonConvert.DeserializeObject<string[]>(r["status"] == "" ? "null" : r["status"]) ?? new string[0];
                return ApiResult.Success(Store.Page(MyOrders(r).Where(o => names.Contains(o.Status.ToString())), r.Int("page", 1)));
            });
            StandIn.Api(app, store, "Order/OrderPay", r => ApiResult.Success(Store.Page(
                MyOrders(r).Where(o => o.Status == OrderStatus.Canceled || o.Status == OrderStatus.Completed), r.Int("page", 1))));
            StandIn.Api(app, store, "Order/Message", r => ApiResult.Success(Store.Page(
                r.Store.Recharges.Where(x => x.MemberId == r.Member.Index).OrderByDescending(x => x.CreateDate), r.Int("page", 1))));
            StandIn.Api(app, store, "Order/OrderReturnCar", r => InState(r, OrderStatus.InService, order =>
            {
                var parking = r.Store.Parking(r.Id("parkingIndex"));
                if (parking == null)
                    return CarRoutes.NoParking();
                if (parking.Index != r.Store.LeaseParking.GetValueOrDefault(order.Index) && !r.Store.HasFreeSpace(parking))
                    return ApiResult.Fail("The parking has no free space", ApiResultStatus.Failed);
                r.Store.ReturnParking[order.Index] = parking.Index;
                order.Status = OrderStatus.InReturn;
                order.ReturnAddress = parking.Address;
                order.EditDate = DateTime.Now;
                return ApiResult.Success(order);
            }));
            StandIn.Api(app, store, "Order/CancelReturnCar", r => InState(r, OrderStatus.InReturn, order =>
            {
                r.Store.ReturnParking.Remove(order.Index);
                order.Status = OrderStatus.InService;
                order.ReturnAddress = null;
                order.EditDate = DateTime.Now;
                return ApiResult.Success(order);
            }));
            StandIn.Api(app, store, "Car/ReturnCar", r => Return(r, 0m));
            StandIn.Api(app, store, "Car/EmergencyReturnCar", r => Return(r, r.Store.GroupOf(r.Member).EmergencyReturnPrice));
            StandIn.Api(app, store, "Order/PayOrderByBalance", r => InState(r, OrderStatus.InPayment, order =>
            {
                if (r.Member.Balance < order.Cost)
                    return ApiResult.Fail("Not enough balance", ApiResultStatus.Failed);
                r.Member.Balance -= order.Cost;
                r.Store.LogBalance(r.Member, -order.Cost, "Order " + order.CarNum);
                return Paid(order);
            }));
            StandIn.Api(app, store, "Order/PayOrderByAvailableTime", r => InState(r, OrderStatus.InPayment, order =>
            {
                if (r.Member.AvailableTime < order.Rentlen)
                    return ApiResult.Fail("Not enough available time", ApiResultStatus.Failed);
                r.Member.AvailableTime -= order.Rentlen;
                return Paid(order);
            }));
        }

        public static ApiResult NoOrder() => ApiResult.Fail("Order does not exist", ApiResultStatus.NonExists);

        private static IEnumerable<OrderInfo> MyOrders(Req r) =>
            r.Store.Orders.Where(o => o.MemberId == r.Member.Index).OrderByDescending(o => o.CreateDate);

        /// <summary>
        /// Runs the action on the member's order from the "order" key when it is in that state.
        /// </summary>
        private static ApiResult InState(Req r, OrderStatus status, Func<OrderInfo, ApiResult> action)
        {
            var order = r.Store.OrderOf(r.Member, r.Id("order"));
            if (order == null)
                return NoOrder();
            return order.Status == status ? action(order) : ApiResult.Fail($"The order is {order.Status}, not {status}", ApiResultStatus.Invalid);
        }

        /// <summary>
        /// A new order of the member on the car, which is taken off the free list.
        /// </summary>
        private static OrderInfo Take(Req r, CarInfo car, OrderStatus status, RentalCarType type)
        {
            var group = r.Store.GroupOf(r.Member);
            var parking = r.Store.Parkings.Find(p => p.Index == car.ParkingIndex);
            var order = new OrderInfo
            {
                Index = Guid.NewGuid(), CarId = car.Index, CarNum = car.CarNum, Username = r.Member.Username, MemberId = r.Member.Index,
                GroupID = group.Index, GroupName = group.Name, Phone = r.Member.Phone, Status = status, CreateDate = DateTime.Now,
                EditDate = DateTime.Now, ParkingName = car.ParkingName, LeaseAddress = parking?.Address, NowAddress = car.NowAddress,
                CostComment = car.UnitPriceComment, RemainderMileage = car.RemainderMileage, RentalCarType = type,
            };
            car.Available = false;
            r.Store.Orders.Add(order);
            if (parking != null)
                r.Store.LeaseParking[order.Index] = parking.Index;
            return order;
        }

        /// <summary>
        /// Ends the rental: minutes used, cost from the schedule rules plus the surcharge, and the
        /// car free again at the return parking (else where it was rented).
        /// </summary>
        private static ApiResult Return(Req r, decimal surcharge)
        {
            var order = r.Store.OrderOf(r.Member, r.Id("order"));
            if (order == null)
                return NoOrder();
            if (order.Status != OrderStatus.InService && order.Status != OrderStatus.InReturn)
                return ApiResult.Fail($"The order is {order.Status}, not in use", ApiResultStatus.Invalid);
            var end = DateTime.Now;
            var minutes = Math.Max(1, (int)Math.Ceiling((end - (order.StartDate ?? order.CreateDate)).TotalMinutes));
            var rules = r.Store.Rules;
            var cost = Math.Min(Math.Ceiling(minutes / 60m) * rules.HourPrice, Math.Ceiling(minutes / 1440m) * rules.DayPrice);
            order.Status = OrderStatus.InPayment;
            order.EndDate = order.EditDate = end;
            order.Rentlen = minutes;
            order.Rentlens = $"{minutes / 60:00}:{minutes % 60:00}";
            order.Cost = order.ActualCost = cost + surcharge;
            var parking = r.Store.Parking(r.Store.ParkingOfOrder(order));
            var car = r.Store.Car(order.CarId);
            if (parking != null)
            {
                car.ParkingIndex = parking.Index;
                car.ParkingName = parking.Name;
                car.NowAddress = order.ReturnAddress = parking.Address;
                car.LocationX = parking.LocationX;
                car.LocationY = parking.LocationY;
            }
            car.Available = true;
            car.CarState = CarState.Normal;
            return ApiResult.Success(order);
        }

        private static ApiResult Paid(OrderInfo order)
        {
            order.Status = OrderStatus.Completed;
            order.EditDate = DateTime.Now;
            return ApiResult.Success();
        }
    }
}
