/*
 * Classifies coupon types with a single switch. The thirty listed gift-after-purchase, awareness,
 * birthday and numbered gift-card types return true, and every other value falls to the default
 * branch and returns false.
 */
using BRITEVEX.GiftCoupons.API.Model;

namespace BRITEVEX.GiftCoupons.API
{
    public static class CouponTypeExtensions
    {
        /// <summary>
        /// Because it is an extension method, callers write type.IsGiftCardType(). A CouponType
        /// member added later counts as a non-gift-card until its case is listed here.
        /// </summary>
        public static bool IsGiftCardType(this CouponType type)
        {
            switch (type)
            {
                case CouponType.GiftAfterPurchaseOption1:
                case CouponType.GiftAfterPurchaseOption2:
                case CouponType.GiftAfterPurchaseOption3:
                case CouponType.GiftAfterPurchaseOption4:
                case CouponType.GiftAfterPurchaseOption5:
                case CouponType.GiftAfterPurchaseOption6:
                case CouponType.GiftCardMgap:
                case CouponType.GiftAfterPurchaseOptionBells:
                case CouponType.GiftAfterPurchaseOptionLeaf:
                case CouponType.GiftAfterPurchaseOptionLucy:
                case CouponType.GiftAfterPurchaseOptionHeart:
                case CouponType.GiftAfterPurchaseOptionTurkey:
                case CouponType.GiftAfterPurchaseOptionHat:
                case CouponType.GiftAfterPurchaseOptionEgg:
                case CouponType.GiftAfterPurchaseOptionHappyNewYear:
                case CouponType.GiftAfterPurchaseOptionPumpkin:
                case CouponType.BreastCancerAwarenessType1:
                case CouponType.BreastCancerAwarenessType2:
                case CouponType.BreastCancerAwarenessType3:
                case CouponType.BreastCancerAwarenessType4:
                case CouponType.BreastCancerAwarenessType5:
                case CouponType.BreastCancerAwarenessType6:
                case CouponType.PiggyBirthdayType1:
                case CouponType.PiggyBirthdayType2:
                case CouponType.PiggyBirthdayType3:
                case CouponType.PiggyBirthdayType4:
                case CouponType.PiggyBirthdayType5:
                case CouponType.PiggyBirthdayType6:
                case CouponType.GiftCardType7:
                case CouponType.GiftCardType8:
                    return true;
                
                // Any value not listed lands here and returns false, including integers cast to
                // CouponType that match no defined member.
                default:
                    return false;
            }
        }
    }
}
