/*
 * Resolves an avatar address for a social user id by checking sources in order: the current user
 * in the user cache, then the cached friends, then the social network's avatar feature if the
 * network has one. When no source answers, including when no current user is set, it logs a
 * warning and returns an empty string.
 */
using JetBrains.Annotations;
using SYDENOR.Common.Logging;
using SYDENOR.Common.SocialNetwork;
using SYDENOR.Common.Utils;
using SocialNetwork;
using ISocialNetwork = SocialNetwork.ISocialNetwork;
using SocialNetwork.Features;
using BRITEVEX.Social.Friends;
using BRITEVEX.Social.User;
using XLog;

namespace BRITEVEX.Social.Avatar
{
    [UsedImplicitly( ImplicitUseTargetFlags.WithMembers )]
    public class SocialUserAvatarProvider : ISocialUserAvatarProvider
    {
        private static readonly Logger Log = LogManager.Default.GetLogger( nameof( SocialUserAvatarProvider ) );

        private static readonly string UnavailableAvatarUri = string.Empty;

        private readonly ISocialUserCache _userCache;
        private readonly ISocialFriendsCache _friendsCache;
        private readonly ISocialNetwork _socialNetwork;

        public SocialUserAvatarProvider( ISocialUserCache userCache, ISocialFriendsCache friendsCache, ISocialNetwork socialNetwork )
        {
            _userCache = userCache;
            _friendsCache = friendsCache;
            _socialNetwork = socialNetwork;
        }

        public string GetSocialUserAvatar( string userId )
        {
            var currentUser = _userCache.CurrentUser;
            if( currentUser == null )
            {
                Log.Warn( LogCategory.Social, "Current user is not defined. So user avatar is unavailable for current social network." );
                // Without a current user nothing else is tried, not even the friends cache or the
                // network feature.
                return UnavailableAvatarUri;
            }

            if( currentUser.Id == userId )
            {
                return currentUser.AvatarUrl;
            }

            var friendUser = _friendsCache.GetFriendById( userId );
            if( friendUser != null )
            {
                return friendUser.PictureUrl;
            }

            // Reached for ids that are neither the current user nor in the friends cache, which is
            // also the case for every friend while that cache is empty.
            return GetAvatarForNonUnknownUser( userId );
        }

        private string GetAvatarForNonUnknownUser( string userId )
        {
            // Only networks that provide ISocialUserAvatarFeature can resolve such ids.
            if( _socialNetwork.TryGetFeature( out ISocialUserAvatarFeature socialUserAvatarFeature ) )
            {
                Log.Trace( LogCategory.Social, $"Trying to get avatar for unknown user {userId}." );
                return socialUserAvatarFeature.GetUserAvatar( userId );
            }

            Log.Warn( LogCategory.Social, $"User avatar is not available for unknown user with id {userId}." );
            return UnavailableAvatarUri;
        }
    }
}
