/*
 * Maps coupon kinds to localized text resources for app-request messages and gift-back thank-you
 * messages, and wraps title and body into SocialMessage objects. Matching uses CouponKind.Equals,
 * so it compares id and runtime type, and a null kind throws before any branch is reached. Each
 * text method throws NotSupportedException for any kind it has no text for.
 */
using System;
using SYDENOR.Common.SocialNetwork;

namespace BRITEVEX.Shared.API.Model.Gifts
{
    using TextResources = BRITEVEX.TextResources;
    public class CouponKindSocialTextComposer : ICouponKindSocialTextComposer
    {
        public bool IsSupported(CouponKind kind)
        {
            // Returns true for exactly six kinds. Any other kind, including Unsupported and every
            // gift-after-purchase kind, gives false.
            return kind.Equals(CouponKind.FreeCoins)
                   || kind.Equals(CouponKind.FreeSpins5) || kind.Equals(CouponKind.FreeSpins10)
                   || kind.Equals(CouponKind.UserBonus)
                   || kind.Equals(CouponKind.MysteryGift)
                   || kind.Equals(CouponKind.CollectiblesCard);
        }

        public string ComposeGiftBackText(CouponKind kind)
        {
            // Covers FreeCoins, both free-spin kinds and MysteryGift. UserBonus and
            // CollectiblesCard reach the throw at the end.
            if (kind.Equals(CouponKind.FreeCoins))
            {
                return TextResources.AppResources.GiftManager_text_ThankYouCoins;
            }
            if (kind.Equals(CouponKind.FreeSpins5) ||
                kind.Equals(CouponKind.FreeSpins10))
            {
                return TextResources.AppResources.GiftManager_text_ThankYouFreeSpins;
            }
            if (kind.Equals(CouponKind.MysteryGift))
            {
                return TextResources.AppResources.GiftManager_text_ThankYouMysteryGift;
            }

            throw new NotSupportedException();
        }

        public string ComposeAppRequestText(CouponKind kind)
        {
            // Covers five kinds. UserBonus falls through to the throw.
            if (kind.Equals(CouponKind.FreeCoins))
            {
                return TextResources.AppResources.GiftManager_text_FreeCoinsForYou;
            }
            if (kind.Equals(CouponKind.FreeSpins5))
            {
                return TextResources.AppResources.GiftManager_text_5FreeSpins;
            }
            if (kind.Equals(CouponKind.FreeSpins10))
            {
                return TextResources.AppResources.GiftManager_text_10FreeSpins;
            }
            if (kind.Equals(CouponKind.MysteryGift))
            {
                return TextResources.AppResources.GiftManager_text_MysteryGift;
            }
            if (kind.Equals(CouponKind.CollectiblesCard))
            {
                return TextResources.AppResources.GiftManager_text_Body_CollectiblesCard;
            }

            throw new NotSupportedException();
        }

        public string ComposeMessageTitle(CouponKind kind)
        {
            if (kind.Equals(CouponKind.CollectiblesCard))
            {
                return TextResources.AppResources.GiftManager_text_Title_CollectiblesCard;
            }

            // Only CollectiblesCard has a title. Every other kind, known or not, gets an empty
            // string rather than an exception.
            return string.Empty;
        }

        public ISocialMessage ComposeAppRequestMessage(CouponKind kind)
        {
            // The title call never throws, so an unsupported kind fails in the text call and no
            // message is built.
            return new SocialMessage(ComposeMessageTitle(kind), ComposeAppRequestText(kind));
        }

        public ISocialMessage ComposeGiftBackMessage(CouponKind kind)
        {
            return new SocialMessage(ComposeMessageTitle(kind), ComposeGiftBackText(kind));
        }
    }
}
