/*
 * List-item model for a gift received from a friend. It keeps the sender's avatar URI and display
 * name alongside the coupon data, the sender id, the coin quantity, and the coupon kind and group
 * resolved from the coupon's ids.
 */
using System;
using Evtero;
using SYDENOR.Common.Model;
using BRITEVEX.Shared.API.Model.Gifts;

namespace BRITEVEX.Shared.Gifts.Model.ListItems
{
    public class GiftItemModel : IGiftItemModel
    {
        private readonly string _avatarUri;
        public double CoinsAmount;

        public event Action<GiftButtonRole> Process;

        public GiftItemModel(string avatarUri, Coupon coupon, string name)
        {
            _avatarUri = avatarUri;
            RawCoupon = coupon;
            SenderId = coupon.senderSnId;
            SenderName = name;
            CoinsAmount = coupon.quantity;

            CouponType = CouponKind.GetCouponKindById(coupon.typeId);
            CouponGroupKind = CouponGroupKind.GetCouponGroupKindById(coupon.groupId);
        }

        /// <summary>
        /// The size is ignored, so the same URI is returned for every size.
        /// </summary>
        public string GetAvatarUri(Size size) => _avatarUri;
        public Coupon RawCoupon { get; private set; }
        public string SenderId { get; private set; }
        public string SenderName { get; private set; }
        public CouponKind CouponType { get; private set; }
        public CouponGroupKind CouponGroupKind { get; private set; }
        public FriendGiftSendState SendState { get; set; }
        public FriendGiftCollectState CollectedState { get; set; }

        /// <summary>
        /// Raises Process with the pressed button role and is null-safe when nobody listens.
        /// </summary>
        internal void FireProcess(GiftButtonRole state)
        {
            Process?.Invoke(state);
        }
    }
}
