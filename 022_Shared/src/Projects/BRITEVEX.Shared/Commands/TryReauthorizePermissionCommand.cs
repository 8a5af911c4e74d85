/*
 * Renews the social network's data access when it has expired and then, if the user friends
 * permission is held, reloads the friends cache. Execute does nothing when the network lacks the
 * reauthorization feature or access has not expired. Any exception inside the attempt is logged
 * and swallowed, so awaiting Execute does not throw from these steps.
 */
using System.Threading.Tasks;
using JetBrains.Annotations;
using SYDENOR.Common.SocialNetwork;
using SYDENOR.Common.Utils;
using BRITEVEX.Social.Friends;
using SocialNetwork;
using ISocialNetwork = SocialNetwork.ISocialNetwork;
using SocialNetwork.Features;
using SocialNetwork.Permissions;

namespace BRITEVEX.Social.Commands
{
    [UsedImplicitly( ImplicitUseTargetFlags.WithMembers )]
    public class TryReauthorizePermissionCommand : ITryReauthorizePermissionCommand
    {
        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger( nameof( TryReauthorizePermissionCommand ) );
        private readonly ISocialNetwork _socialNetwork;
        private readonly ISocialFriendsCache _socialFriendsCache;
        private readonly IExecutionStrategies _executionStrategies;
        private readonly IPermissionsManager _permissionsManager;

        public TryReauthorizePermissionCommand( ISocialNetwork socialNetwork, ISocialFriendsCache socialFriendsCache, IExecutionStrategies executionStrategies, IPermissionsManager permissionsManager )
        {
            _socialNetwork = socialNetwork;
            _socialFriendsCache = socialFriendsCache;
            _executionStrategies = executionStrategies;
            _permissionsManager = permissionsManager;
        }

        public async Task Execute()
        {
            if( _socialNetwork.TryGetFeature( out IReauthorizeDataAccess reauthorizationManager ) )
            {
                try
                {
                    if( reauthorizationManager.IsDataAccessExpired() )
                    {
                        await reauthorizationManager.ReauthorizeDataAccess();

                        // Checked after reauthorizing; without the permission the cached friends
                        // are left as they were.
                        if( await _permissionsManager.HasPermissionAsync( Permission.UserFriends ) )
                        {
                            await _socialFriendsCache.UpdateFriendsCache();
                        }
                    }
                }
                catch( SocialNetworkException ex )
                {
                    // SocialNetworkException is caught first so its ErrorType is logged; any other
                    // exception goes to the general handler below.
                    Log.Error( $"Could not try to re-authorize permission because of ErrorType = {ex.ErrorType}.", ex );
                }
                catch( System.Exception ex )
                {
                    // Also catches failures of the permission check and the cache update, so none
                    // of them reaches the caller.
                    Log.Error( $"Could not try to re-authorize permission because of unknown error, error message = {ex.Message}.", ex );
                }
            }
        }
    }
}
