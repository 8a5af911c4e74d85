/*
 * List-item model for a coin gift received after a purchase. It is filled from a raw Coupon: the
 * sender id, the coin quantity, and the coupon kind and group looked up by their ids.
 */
using System;
using SYDENOR.Common.Model;
using BRITEVEX.Shared.API.Model.Gifts;

namespace BRITEVEX.Shared.Gifts.Model.ListItems
{
    public class GiftAfterPurchaseItemModel : IGiftItemModel
    {
        public readonly double CoinsAmount;
        public GiftAfterPurchaseItemModel(Coupon coupon)
        {
            RawCoupon = coupon;
            SenderId = coupon.senderSnId;
            CoinsAmount = coupon.quantity;

            CouponType = CouponKind.GetCouponKindById(coupon.typeId);
            CouponGroupKind = CouponGroupKind.GetCouponGroupKindById(coupon.groupId);
        }
 
        /// <summary>
        /// FireProcess raises this with the pressed button role; with no subscribers it does
        /// nothing.
        /// </summary>
        public event Action<GiftButtonRole> Process;
        internal void FireProcess(GiftButtonRole state)
        {
            Process?.Invoke(state);
        }

        public CouponKind CouponType { get; private set; }
        public CouponGroupKind CouponGroupKind { get; private set; }

        public Coupon RawCoupon { get; private set; }

        public string SenderId { get; private set; }
        public string SenderName { get; private set; }
        /// <summary>
        /// Send and collect states are settable so the list can track each item's progress.
        /// </summary>
        public FriendGiftSendState SendState { get; set; }
        public FriendGiftCollectState CollectedState { get; set; }
    }
}
