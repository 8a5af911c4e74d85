/*
 * Shares a premium super ball lotto bonus win. The coin amount and user name given to the
 * constructor feed both the Facebook and the generic social sharing forms, which use one parameter
 * builder and differ only in the object they return.
 */
using System.Collections.Generic;
using Evtero.Ext;
using BRITEVEX.Sharing.API.Model;
using BRITEVEX.Sharing.API.Model.Facebook;
using BRITEVEX.Sharing.API.Model.Social;

namespace BRITEVEX.Arena.Arena.LottoBonus.Model {
	public class LottoBonusPremiumSuperBallSharing : ISharing, IFacebookSharingContentProvider, ISocialSharingContentProvider {
        private readonly string _userName;
        private readonly double _coins;

        public LottoBonusPremiumSuperBallSharing(double coins, string userName) {
            _coins = coins;
            _userName = userName;
        }

        public FacebookSharing AsFacebookSharing() {
            var urlParameters = BuildUrlParameters();
            return new FacebookSharing("win", "premium_lotto_bonus", "games.celebrate", "games.victory", urlParameters);
        }

        public SocialSharing AsSocialSharing() {
            var urlParameters = BuildUrlParameters();
            // Image and title are left empty, so the social post carries only the URL parameters.
            var imageUrl  = string.Empty;
            var title = string.Empty;
            return new SocialSharing(imageUrl, title, urlParameters);
        }

        public SharingEvent SharingEvent => SharingEvent.LottoBonusPremiumSuperBall;
        /// <summary>
        /// A new dictionary is built on each call, with the action fixed to win and the amount
        /// formatted by ToCommaSeparatedString.
        /// </summary>
        private Dictionary<string, string> BuildUrlParameters() {
            return new Dictionary<string,string> {
                { "action", "win" },
                { "amount", _coins.ToCommaSeparatedString() },
                { "user_name", _userName }
            };
        }
	}
}
