/*
 * Fills the social caches for a freshly signed-in user. Initialize first hands the current user to
 * the user cache synchronously, then awaits the friends cache's own initialization.
 */
using System.Threading.Tasks;
using BRITEVEX.Social.Friends;
using BRITEVEX.Social.User;
using SocialNetwork.Features;

namespace BRITEVEX.Social
{
    public class SocialNetworkCacheInitializer : ISocialNetworkCacheInitializer
    {
        private readonly SocialUserCache _socialUserCache;
        private readonly SocialFriendsCache _socialFriendsCache;
        
        public SocialNetworkCacheInitializer(SocialUserCache socialUserCache, SocialFriendsCache socialFriendsCache)
        {
            _socialUserCache = socialUserCache;
            _socialFriendsCache = socialFriendsCache;
        }
        
        public async Task Initialize(SocialNetworkUser currentUser)
        {
            // The user cache is set before the friends load starts; if this call throws, the
            // friends cache is never initialized.
            _socialUserCache.Initialize(currentUser);
            await _socialFriendsCache.Initialize();
        }
    }
}
