/*
 * Builds share payloads for a friend scoreboard top win. Each form of the share gets a fresh
 * dictionary holding the user name under "user_name". The Facebook form adds fixed action and
 * object strings, while the social form carries empty text and an empty link, so only the
 * parameters carry content.
 */
using System.Collections.Generic;
using BRITEVEX.Sharing.API.Model;
using BRITEVEX.Sharing.API.Model.Facebook;
using BRITEVEX.Sharing.API.Model.Social;

namespace BRITEVEX.Shared.FriendScoreboard.Notification.Model
{
    public class FriendScoreboardTopWinSharing : ISharing, IFacebookSharingContentProvider, ISocialSharingContentProvider
    {
        private readonly string _userName;

        public FriendScoreboardTopWinSharing(string userName)
        {
            _userName = userName;
        }

        public FacebookSharing AsFacebookSharing()
        {
            var parameters = BuildUrlParameters();
            return new FacebookSharing("get", "top_win", "games.celebrate", "games.victory", parameters);
        }

        public SocialSharing AsSocialSharing()
        {
            var parameters = BuildUrlParameters();
            var text = string.Empty;
            var link = string.Empty;
            return new SocialSharing(text, link, parameters);
        }

        public SharingEvent SharingEvent => SharingEvent.FriendScoreboardTopWinSharing;

        private Dictionary<string, string> BuildUrlParameters()
        {
            var parameters = new Dictionary<string, string> {{"user_name", _userName}};
            return parameters;
        }
    }
}
