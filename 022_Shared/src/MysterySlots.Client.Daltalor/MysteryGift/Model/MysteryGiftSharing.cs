/*
 * Builds sharing payloads for a mystery gift win. The constructor maps the win type to a gift name
 * and keeps the amount, user name and evidence token. The coupon is supplied later through a
 * write-only property. Both the Facebook and social forms build the same four URL parameters at
 * call time, so a coupon set before the call is included.
 */
using System.Collections.Generic;
using Evtero.Ext;
using BRITEVEX.Sharing.API.Model;
using BRITEVEX.Sharing.API.Model.Facebook;
using BRITEVEX.Sharing.API.Model.Social;

namespace BRITEVEX.Shared.MysteryGift.Model
{
    public class MysteryGiftSharing : ISharingWithGiftCoupon
    {
        private readonly double _winAmount;
        private readonly string _userName;
        private readonly string _giftName;
        private string _giftCoupon;

        public MysteryGiftSharing(MysteryGiftWinType winType, double winAmount, string evidenceToken, string userName)
        {
            // Both joker types share the "joker" name; a win type not listed leaves `_giftName`
            // null, and that null is sent as gift_name.
            switch (winType)
            {
                case MysteryGiftWinType.Joker:
                case MysteryGiftWinType.JokerMultiplier:
                    _giftName = "joker";
                    break;
                case MysteryGiftWinType.Multiplier:
                    _giftName = "multiplier";
                    break;
                case MysteryGiftWinType.Normal:
                    _giftName = "coins";
                    break;
            }

            _winAmount = winAmount;
            _userName = userName;
            EvidenceToken = evidenceToken;
        }

        public FacebookSharing AsFacebookSharing()
        {
            var urlParams = BuildUrlParameters();
            return new FacebookSharing("play", "mystery_gift", "games.celebrate", "games.victory", urlParams);
        }

        public SocialSharing AsSocialSharing()
        {
            var urlParams = BuildUrlParameters();
            // The social form carries empty comment and title strings, so only the URL parameters
            // vary.
            var comment = string.Empty;
            var title = string.Empty;
            return new SocialSharing(comment, title, urlParams);
        }

        public SharingEvent SharingEvent
        {
            get { return SharingEvent.MysteryGiftSharing; }
        }

        public string EvidenceToken { get; }

        /// <summary>
        /// Write-only, and read only by BuildUrlParameters; until it is set, coupon_token is null.
        /// </summary>
        public string GiftCoupon
        {
            set { _giftCoupon = value; }
        }

        /// <summary>
        /// A new dictionary is built on every call rather than cached, so it reflects the coupon's
        /// value at that moment.
        /// </summary>
        private Dictionary<string, string> BuildUrlParameters()
        {
            return new Dictionary<string, string>
            {
                {"amount", _winAmount.ToCommaSeparatedString()},
                {"user_name", _userName},
                {"gift_name", _giftName},
                {"coupon_token", _giftCoupon}
            };
        }
    }
}
