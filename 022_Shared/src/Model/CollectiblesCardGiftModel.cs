/*
 * Wraps a gift coupon for a gift list. The constructor copies the sender id, resolves the coupon
 * kind and group from the coupon's type and group ids, and counts the cards in its payload. Send
 * and collect state stay publicly settable. The owning code raises Process through the internal
 * FireProcess, passing a GiftButtonRole.
 */
using System;
using BRITEVEX.Shared.API.Model.Gifts;
using BRITEVEX.Shared.Gifts.Model.ListItems;

namespace BRITEVEX.Shared.Collectibles.Model
{
    public class CollectiblesCardGiftModel : IGiftItemModel
    {
        #region Public events
      
        /// <summary>
        /// The empty initial handler keeps the event non-null when no one subscribes; FireProcess
        /// checks for null as well.
        /// </summary>
        public event Action<GiftButtonRole> Process = a => {};

        #endregion

        public CollectiblesCardGiftModel(Coupon coupon, string senderName)
        {
            RawCoupon = coupon;
            SenderId = coupon.senderSnId;
            CouponType = CouponKind.GetCouponKindById(coupon.typeId);
            CouponGroupKind = CouponGroupKind.GetCouponGroupKindById(coupon.groupId);
            SenderName = senderName;

            // If the payload or its cards array is null, CardsCount keeps its default of 0.
            if (coupon.payload != null && coupon.payload.cards != null)
            {
                CardsCount = coupon.payload.cards.Length;
            }
        }

        #region Properties, indexers

        public CouponKind CouponType
        {
            get;
            private set;
        }

        public CouponGroupKind CouponGroupKind
        {
            get;
            private set;
        }

        public Coupon RawCoupon
        {
            get;
            private set;
        }

        public string SenderId
        {
            get;
            private set;
        }

        public string SenderName 
        { 
            get; 
            private set; 
        }

        public int CardsCount {
            get;
            private set;
        }

        public FriendGiftSendState SendState { get; set; }

        public FriendGiftCollectState CollectedState { get; set; }

        #endregion

        internal void FireProcess(GiftButtonRole state)
        {
            if (Process != null)
            {
                Process(state);
            }
        }
    }
}
