// Stand-in for the car-sharing back end's billing side: third-party payments (which only answer
// unpaid: no provider is reached and nothing is marked paid), deposits, endorsements, feedback,
// memberships and time suits, and app versions (shared/stand-in.md). Not the real server.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.AspNetCore.Builder;

namespace ObdeTec.StandIn
{
    public static class AccountingRoutes
    {
        public static void Map(WebApplication app, Store store)
        {
            StandIn.Api(app, store, "Order/PayOrder", r =>
            {
                var order = r.Store.OrderOf(r.Member, r.Id("order"));
                return order == null ? OrderRoutes.NoOrder() : Unpaid(r, "order " + order.Index, order.Cost);
            });
            StandIn.Api(app, store, "Order/TestPayOrder", r => Unpaid(r, "test", 0.01m));
            StandIn.Api(app, store, "Deposit/PayDeposit", r =>
                Unpaid(r, "deposit", Math.Max(0m, r.Store.GroupOf(r.Member).Deposit - r.Member.Deposit)));
            StandIn.Api(app, store, "Endorsement/PayEndorsement", r =>
            {
                var endorsement = EndorsementOf(r, r.Id("endorsement"));
                return endorsement == null ? NoEndorsement() : Unpaid(r, "endorsement " + endorsement.EndorsementId, endorsement.Fine);
            });
            StandIn.Api(app, store, "RechargRecord/PayRechargRecordByMember", r =>
            {
                var group = r.Store.Groups.Find(g => g.Index == r.Id("memberGroup"));
                return group == null ? NoGroup() : Unpaid(r, "member group " + group.Name, group.Cost);
            });
            StandIn.Api(app, store, "RechargRecord/PayRechargRecordByUser", r =>
            {
                var suit = r.Store.TimeSuits.Find(t => t.Index == r.Id("timeSuit"));
                return suit == null ? ApiResult.Fail("Time suit does not exist", ApiResultStatus.NonExists) : Unpaid(r, "time suit " + suit.Name, suit.Price);
            });
            StandIn.Api(app, store, "RechargRecord/PayRechargRecordByBalance", r =>
                decimal.TryParse(r["cost"], NumberStyles.Number, CultureInfo.InvariantCulture, out var cost) && cost > 0
                    ? Unpaid(r, "balance", cost)
                    : ApiResult.Fail("The amount is not valid", ApiResultStatus.Invalid));

            StandIn.Api(app, store, "Deposit/GetDeposits", r => ApiResult.Success(Before(r,
                r.Store.Deposits.Where(d => d.Member == r.Member.Index).Select(d => d.Item), d => d.Date, "size")));
            StandIn.Api(app, store, "Deposit/GetDepositRefunds", r => ApiResult.Success(Before(r,
                r.Store.Refunds.Where(d => d.Member == r.Member.Index).Select(d => d.Item), d => d.CreateDate, "size")));
            StandIn.Api(app, store, "Deposit/BackDeposit", r =>
            {
                if (r.Member.Deposit <= 0)
                    return ApiResult.Fail("No deposit to refund", ApiResultStatus.Failed);
                if (PendingRefund(r) != null)
                    return ApiResult.Fail("A refund is already pending", ApiResultStatus.Exists);
                r.Store.Refunds.Add((r.Member.Index, new DepositRefundInfo
                {
                    Amount = r.Member.Deposit, Status = DepositRefundStatus.Pending, Type = DepositRefundType.Wechatpay,
                    Account = r.Member.Phone, CreateDate = DateTime.Now,
                }));
                return ApiResult.Success();
            });
            StandIn.Api(app, store, "Deposit/CancelDepositRefund", r =>
            {
                var refund = PendingRefund(r);
                if (refund == null)
                    return ApiResult.Fail("No pending refund", ApiResultStatus.NonExists);
                refund.Status = DepositRefundStatus.Cancel;
                return ApiResult.Success();
            });
            StandIn.Api(app, store, "Deposit/ExchangeMemberByDeposit", r =>
            {
                var group = r.Store.Groups.Find(g => g.Index == r.Id("memberGroup"));
                if (group == null)
                    return NoGroup();
                if (r.Member.Deposit < group.Deposit)
                    return ApiResult.Fail("The deposit does not cover this group", ApiResultStatus.Failed);
                r.Member.GroupId = group.Index;
                return ApiResult.Success();
            });

            StandIn.Api(app, store, "Endorsement/GetEndorsements", r =>
            {
                var statuses = r.Form.Keys.Where(k => k.StartsWith("status[")).Select(k => (EndorsementHandleStatus)r.Int(k, -1)).ToList();
                return ApiResult.Success(Store.Page(r.Store.Endorsements
                    .Where(e => e.Member == r.Member.Index && (statuses.Count == 0 || statuses.Contains(e.Item.Status)))
                    .Select(e => e.Item).OrderByDescending(e => e.IllegalTime), r.Int("page", 1)));
            });
            StandIn.Api(app, store, "Endorsement/GetEndorsement", r =>
            {
                var endorsement = EndorsementOf(r, r.Id("id"));
                return endorsement == null ? NoEndorsement() : ApiResult.Success(endorsement);
            });
            StandIn.Api(app, store, "Endorsement/HandleEndorsement", r =>
                Handle(r, (EndorsementHandleType)r.Int("type", 0), EndorsementHandleStatus.Processing));
            StandIn.Api(app, store, "Endorsement/SelfEndorsement", r =>
                Handle(r, EndorsementHandleType.Manually, EndorsementHandleStatus.Audited));

            StandIn.Api(app, store, "Feedback/List", r => ApiResult.Success(Before(r,
                r.Store.Feedbacks.Where(f => f.Member == r.Member.Index).Select(f => f.Item), f => f.CreateDate, "count")));
            StandIn.Api(app, store, "Feedback/Create", r =>
            {
                if (string.IsNullOrWhiteSpace(r["content"]))
                    return ApiResult.Fail("Feedback content is empty", ApiResultStatus.ContentInvalid);
                var feedback = new FeedbackInfo { CreateDate = DateTime.Now, EditDate = DateTime.Now, Content = r["content"], Location = r["location"] };
                r.Store.Feedbacks.Add((r.Member.Index, feedback));
                return ApiResult.Success(feedback);
            });

            StandIn.Api(app, store, "RechargRecord/GetMemberGroup", r => ApiResult.Success(r.Store.Groups.ToArray()), false);
            StandIn.Api(app, store, "RechargRecord/GetTimeSuit", r => ApiResult.Success(r.Store.TimeSuits.ToArray()), false);
            StandIn.Api(app, store, "RechargRecord/GetRechargRecordInfoByUser", r => ApiResult.Success(Store.Page(
                r.Store.Recharges.Where(x => x.MemberId == r.Member.Index).OrderByDescending(x => x.CreateDate), r.Int("page", 1))));
            StandIn.Api(app, store, "RechargRecord/GetBalanceChangeInfo", r => ApiResult.Success(Store.Page(
                r.Store.BalanceChanges.Where(x => x.Member == r.Member.Index).Select(x => x.Item).OrderByDescending(x => x.CreateDate), r.Int("page", 1))));
            StandIn.Api(app, store, "RechargRecord/GetRechargRecordByType", r => ApiResult.Success(
                r.Store.Recharges.Where(x => x.MemberId == r.Member.Index).OrderBy(x => x.timeType).ThenByDescending(x => x.CreateDate).ToArray()));

            StandIn.Api(app, store, "AppVersion/GetAppVersion", r => ApiResult.Success(r.Store.Android), false);
            StandIn.Api(app, store, "AppVersion/GetAppVersionForIOS", r => ApiResult.Success(r.Store.IOS), false);
        }

        /// <summary>
        /// A third-party payment request: billing is not reached, so it only answers unpaid.
        /// </summary>
        private static ApiResult Unpaid(Req r, string item, decimal amount)
        {
            if (!Enum.TryParse<TransactionSource>(r["source"], out var source) || !Enum.IsDefined(source))
                return ApiResult.Fail("Unknown payment source", ApiResultStatus.Invalid);
            var money = amount.ToString("0.00", CultureInfo.InvariantCulture);
            return ApiResult.Success(new TransactionInfo { Source = source, Money = amount, Data = $"item={item}&amount={money}&ip={r["ip"]}&paid=false" });
        }

        /// <summary>
        /// The member's records before the optional "date", newest first, as many as the size key says.
        /// </summary>
        private static T[] Before<T>(Req r, IEnumerable<T> items, Func<T, DateTime> date, string sizeKey)
        {
            var before = r.Date("date") ?? DateTime.MaxValue;
            return items.Where(x => date(x) < before).OrderByDescending(date).Take(r.Int(sizeKey, Store.PageSize)).ToArray();
        }

        private static DepositRefundInfo PendingRefund(Req r) =>
            r.Store.Refunds.Where(x => x.Member == r.Member.Index && x.Item.Status == DepositRefundStatus.Pending).Select(x => x.Item).FirstOrDefault();

        private static EndorsementInfo EndorsementOf(Req r, Guid id) =>
            r.Store.Endorsements.Where(e => e.Member == r.Member.Index && e.Item.EndorsementId == id).Select(e => e.Item).FirstOrDefault();

        private static ApiResult NoEndorsement() => ApiResult.Fail("Endorsement does not exist", ApiResultStatus.NonExists);

        private static ApiResult NoGroup() => ApiResult.Fail("Member group does not exist", ApiResultStatus.NonExists);

        private static ApiResult Handle(Req r, EndorsementHandleType type, EndorsementHandleStatus status)
        {
            var endorsement = EndorsementOf(r, r.Id("id"));
            if (endorsement == null)
                return NoEndorsement();
            if (endorsement.Status != EndorsementHandleStatus.Pending)
                return ApiResult.Fail("The endorsement is already handled", ApiResultStatus.Invalid);
            endorsement.Type = type;
            endorsement.Status = status;
            endorsement.DealTime = DateTime.Now;
            return ApiResult.Success();
        }
    }
}
