/*
 * Shares a lotto bonus earning together with a gift coupon. The constructor fixes the user name,
 * coin amount and evidence token, but the coupon arrives later through the write-only GiftCoupon
 * setter. Both sharing forms read the coupon only when they build their URL parameters, so it must
 * be assigned before either is called.
 */
using System.Collections.Generic;
using Evtero.Ext;
using BRITEVEX.Sharing.API.Model;
using BRITEVEX.Sharing.API.Model.Facebook;
using BRITEVEX.Sharing.API.Model.Social;

namespace BRITEVEX.Arena.Arena.LottoBonus.Model {
	public class LottoBonusSharing : ISharingWithGiftCoupon, IFacebookSharingContentProvider, ISocialSharingContentProvider {
        /// <summary>
        /// This stays null until GiftCoupon is set, so parameters built before that carry a null
        /// coupon_token.
        /// </summary>
        private string _giftCoupon;
        private readonly string _userName;
        private readonly double _coins;

        public LottoBonusSharing(string userName, double coins, string evidenceToken) {
            _userName = userName;
            _coins = coins;
            EvidenceToken = evidenceToken;
        }

        public FacebookSharing AsFacebookSharing() {
            var urlParameters = BuildUrlParameters();
            return new FacebookSharing("earn", "lotto_bonus", "games.celebrate", "games.victory", urlParameters);
        }

        public SocialSharing AsSocialSharing() {
            var urlParameters = BuildUrlParameters();
            string imageUrl  = string.Empty;
            string title = string.Empty;
            return new SocialSharing(imageUrl, title, urlParameters);
        }

        public SharingEvent SharingEvent => SharingEvent.LottoBonus;
        
        /// <summary>
        /// The current coupon is read on each call, so a later GiftCoupon assignment shows up in
        /// the next build.
        /// </summary>
        private Dictionary<string, string> BuildUrlParameters() {
            return new Dictionary<string,string> {
                { "amount", _coins.ToCommaSeparatedString() },
                { "user_name", _userName },
                { "coupon_token", _giftCoupon }
            };
        }

        /// <summary>
        /// Passed through unchanged from the constructor and never altered.
        /// </summary>
        public string EvidenceToken { get; }
        public string GiftCoupon { set { _giftCoupon = value; } }
	}
}
