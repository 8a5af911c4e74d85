/*
 * Builds the share payloads for a drinks-on-us event. The Facebook payload and the generic social
 * payload both carry one URL parameter, user_name, taken from the constructor. The Facebook
 * payload also passes fixed action and object strings, while the social payload passes empty
 * action strings.
 */
using BRITEVEX.Sharing.API.Model;
using BRITEVEX.Sharing.API.Model.Facebook;
using BRITEVEX.Sharing.API.Model.Social;
using System.Collections.Generic;

namespace BRITEVEX.Shared.DrinksOnUs.Model
{
    public class DrinksOnUsSharing : ISharing, IFacebookSharingContentProvider, ISocialSharingContentProvider
    {
        private readonly string _userName;

        public DrinksOnUsSharing(string userName)
        {
            _userName = userName;
        }

        public FacebookSharing AsFacebookSharing()
        {
            var parameters = BuildUrlParameters();

            return new FacebookSharing("get", "cocktail_bonus", "games.celebrate", "games.victory", parameters);
        }

        public SocialSharing AsSocialSharing()
        {
            var parameters = BuildUrlParameters();

            var gameAction = string.Empty;
            var gameActionType = string.Empty;

            // Both action strings are empty, so the parameters are the only content of this
            // payload.
            return new SocialSharing(gameAction, gameActionType, parameters);
        }

        public SharingEvent SharingEvent => SharingEvent.DrinksOnUs;

        private Dictionary<string, string> BuildUrlParameters()
        {
            // Each call builds a new dictionary, so the two payloads never share one parameter
            // instance.
            return new Dictionary<string, string>() { { "user_name", _userName } };
        }
    }
}
