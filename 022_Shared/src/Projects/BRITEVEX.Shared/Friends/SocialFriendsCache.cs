/*
 * Keeps an in-memory array of the user's social network friends, loaded through the network's user
 * API feature. UpdateFriendsCache replaces the whole array, Initialize just runs it, and
 * GetFriendById scans the array and returns null when no friend has that id.
 */
using System.Linq;
using System.Threading.Tasks;
using JetBrains.Annotations;
using SYDENOR.Common.SocialNetwork;
using SocialNetwork;
using ISocialNetwork = SocialNetwork.ISocialNetwork;
using SocialNetwork.Features;

namespace BRITEVEX.Social.Friends
{
    [UsedImplicitly( ImplicitUseTargetFlags.WithMembers )]
    public class SocialFriendsCache : ISocialFriendsCache
    {
        private readonly ISocialNetwork _socialNetwork;
        /// <summary>
        /// Starts empty, not null, so lookups before the first load return null instead of
        /// throwing.
        /// </summary>
        private SocialNetworkFriend[] _cachedFriends = new SocialNetworkFriend[0];

        public SocialFriendsCache( ISocialNetwork socialNetwork )
        {
            _socialNetwork = socialNetwork;
        }

        public Task Initialize()
        {
            return UpdateFriendsCache();
        }

        public SocialNetworkFriend GetFriendById( string friendId )
        {
            return _cachedFriends.FirstOrDefault( f => f.Id == friendId );
        }

        public SocialNetworkFriend[] GetAllFriends()
        {
            return _cachedFriends;
        }

        public async Task UpdateFriendsCache()
        {
            // If the network lacks the feature, the cache keeps its previous contents.
            if( _socialNetwork.TryGetFeature( out ISocialUserApiFeature socialUserApiFeature ) )
            {
                try
                {
                    var friends = await socialUserApiFeature.GetFriends();

                    _cachedFriends = friends.ToArray();
                }
                catch( SocialNetworkException )
                {
                    // A social network failure empties the cache; any other exception propagates
                    // and leaves the old array in place.
                    _cachedFriends = new SocialNetworkFriend[0];
                }
            }
        }
    }
}
