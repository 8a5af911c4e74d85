/*
 * Builds the share payload for a premium lotto bonus win, in a Facebook form and a generic social
 * form. Both forms get their own copy of the same three URL parameters: action, coin amount and
 * user name. The share is tagged with a fixed sharing event.
 */
using System.Collections.Generic;
using Evtero.Ext;
using BRITEVEX.Sharing.API.Model;
using BRITEVEX.Sharing.API.Model.Facebook;
using BRITEVEX.Sharing.API.Model.Social;

namespace BRITEVEX.Arena.Arena.LottoBonus.Model
{
    public class LottoBonusPremiumRegularBallSharing : ISharing, IFacebookSharingContentProvider, ISocialSharingContentProvider
    {
        private readonly string _userName;
        private readonly double _coins;

        public LottoBonusPremiumRegularBallSharing(double coins, string userName)
        {
            _coins = coins;
            _userName = userName;
        }

        public FacebookSharing AsFacebookSharing()
        {
            var parameters = BuildUrlParameters();
            // The four string arguments are fixed for every share from this class; only the
            // parameter dictionary varies with the coins and user name.
            return new FacebookSharing("earn", "premium_lotto_bonus", "games.celebrate", "games.victory", parameters);
        }

        public SocialSharing AsSocialSharing()
        {
            var parameters = BuildUrlParameters();
            var imageUrl = string.Empty;
            var actionUrl = string.Empty;
            return new SocialSharing(imageUrl, actionUrl, parameters);
        }

        /// <summary>
        /// Each call returns a new dictionary, so the Facebook and social payloads never hold the
        /// same mutable instance. The coin amount is formatted with comma separators rather than
        /// the raw double.
        /// </summary>
        private Dictionary<string, string> BuildUrlParameters()
        {
            return new Dictionary<string, string>
                {
                    {"action", "earn"},
                    {"amount", _coins.ToCommaSeparatedString()},
                    {"user_name", _userName}
                };
        }

        public SharingEvent SharingEvent
        {
            get { return SharingEvent.LottoBonusPremiumMultiplyApplied; }
        }
    }
}
