/*
 * Base for promotion share payloads, where one set of URL parameters feeds both outputs. It builds
 * a Facebook share with fixed action and object names, and a generic social share.
 * BuildUrlParameters is the extension point: subclasses call the base version and then add their
 * own keys. The social title and description come from abstract properties. Each As...Sharing call
 * builds a fresh parameter dictionary, so the two outputs never share one dictionary instance.
 */
using System.Collections.Generic;
using BRITEVEX.Sharing.API.Model;
using BRITEVEX.Sharing.API.Model.Facebook;
using BRITEVEX.Sharing.API.Model.Social;

namespace BRITEVEX.Promotions.Model.Sharing
{
    public abstract class PromotionSharing : ISharing, IFacebookSharingContentProvider, ISocialSharingContentProvider
    {
        protected readonly GamePromotion GamePromotion;
        protected readonly string PromoType;
        
        private readonly string _userName;

        protected PromotionSharing(GamePromotion gamePromotion, string promoType, string userName)
        {
            GamePromotion = gamePromotion;
            PromoType = promoType;
            _userName = userName;
        }
        
        public FacebookSharing AsFacebookSharing()
        {
            var urlParameters = BuildUrlParameters();
            return new FacebookSharing("share", "special_promotion", "games.celebrate", "games.victory",
                urlParameters);
        }

        public SocialSharing AsSocialSharing()
        {
            var urlParameters = BuildUrlParameters();
            var title = PromotionSocialTitle;
            var description = PromotionSocialDescription;
            return new SocialSharing(title, description, urlParameters);
        }

        /// <summary>
        /// Every share built from this class reports Giftless. The property is not virtual, so
        /// subclasses cannot change it.
        /// </summary>
        public SharingEvent SharingEvent => SharingEvent.Giftless;

        protected virtual Dictionary<string, string> BuildUrlParameters()
        {
            var urlParameters = new Dictionary<string, string>
            {
                {"promo", PromotionTypeAsString},
            };
            // Only these seven promotions add a user_name parameter. All other promotions share
            // without the name.
            if (GamePromotion == GamePromotion.TurboSpecialBonus
                || GamePromotion == GamePromotion.JumboFreeSpins
                || GamePromotion == GamePromotion.JumboFreeCoins
                || GamePromotion == GamePromotion.JumboFreeGifts
                || GamePromotion == GamePromotion.Tournamania
                || GamePromotion == GamePromotion.PiggyMoreCoins
                || GamePromotion == GamePromotion.TwoWhiteWedges)
            {
                urlParameters.Add("user_name", _userName);
            }

            return urlParameters;
        }

        private string PromotionTypeAsString
        {
            get
            {
                // Three promotions use a fixed value instead of PromoType, and both mystery gift
                // ids collapse to the same "mystery_gift" value.
                switch (GamePromotion)
                {
                    case GamePromotion.TwoWhiteWedges:
                        return PromotionIndications.TwoWhiteWedges;
                    case GamePromotion.CollectAll:
                        return PromotionIndications.CollectAll;
                    case GamePromotion.MysteryGiftInGameMultiplier:
                    case GamePromotion.MysteryGiftWinMultiplier:
                        return "mystery_gift";
                }

                // Otherwise PromoType is lower-cased with the current culture, so "LevelBlast"
                // becomes "levelblast". A null or empty PromoType still yields the promo key, with
                // an empty value.
                return !string.IsNullOrEmpty(PromoType)
                    ? PromoType.ToLower()
                    : string.Empty;
            }
        }

        protected abstract string PromotionSocialTitle { get; }
        protected abstract string PromotionSocialDescription { get; }
    }
}
