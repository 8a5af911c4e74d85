/*
 * Describes what to share after a contest win, for both Facebook and generic social sharing. Both
 * builders start from the same URL parameters: the action, the user name and the coin amount given
 * to the constructor. Facebook sharing also gets four fixed action strings, while social sharing
 * gets an empty text and title. The sharing event is always Giftless.
 */
using Evtero.Ext;
using BRITEVEX.Sharing.API.Model;
using BRITEVEX.Sharing.API.Model.Facebook;
using BRITEVEX.Sharing.API.Model.Social;
using System.Collections.Generic;

namespace BRITEVEX.Tournamania.API.Model
{
    public class ContestWinSharing : ISharing, IFacebookSharingContentProvider, ISocialSharingContentProvider
    {
        private const string Action = "win";
        private const string Action1 = "tournament";
        private const string Action2 = "games.celebrate";
        private const string Action3 = "games.victory";

        private readonly double _coins;
        private readonly string _userName;

        public ContestWinSharing(double coins, string userName)
        {
            _coins = coins;
            _userName = userName;
        }

        public SharingEvent SharingEvent => SharingEvent.Giftless;

        public FacebookSharing AsFacebookSharing()
        {
            var urlParameters = BuildUrlParameters();
            return new FacebookSharing(Action, Action1, Action2, Action3, urlParameters);
        }

        public SocialSharing AsSocialSharing()
        {
            var urlParameters = BuildUrlParameters();
            var text = string.Empty;
            var title = string.Empty;
            return new SocialSharing(text, title, urlParameters);
        }

        /// <summary>
        /// A new dictionary is built on each call, so the Facebook and social payloads never share
        /// one instance.
        /// </summary>
        private Dictionary<string, string> BuildUrlParameters()
        {
            var urlParameters = new Dictionary<string, string>
                                    {
                                        { "action", Action },
                                        { "user_name", _userName },
                                        { "amount", _coins.ToCommaSeparatedString() }
                                    };

            return urlParameters;
        }
    }
}
