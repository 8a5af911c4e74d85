/*
 * Holds the current social network user; CurrentUser stays null until Initialize is called, and
 * each later call replaces the stored user.
 */
using JetBrains.Annotations;
using SocialNetwork.Features;

namespace BRITEVEX.Social.User
{
    [UsedImplicitly( ImplicitUseTargetFlags.WithMembers )]
    public class SocialUserCache : ISocialUserCache
    {
        private SocialNetworkUser _currentUser;

        public SocialNetworkUser CurrentUser => _currentUser;

        public void Initialize(SocialNetworkUser socialNetworkUser)
        {
            _currentUser = socialNetworkUser;
        }
    }
}
