/*
 * Asks a permissions manager for a set of permissions and streams the request flow around it: a
 * show event first, then an approve or decline event. AcquirePermission is the entry point and
 * turns SocialNetworkException into false. AcquirePermissionsAsync sends the events and logs
 * failures, and RequestPermissionsAsync decides whether everything asked for was granted.
 */
using System.Threading.Tasks;
using EventStreaming;
using SYDENOR.Common.EventStreaming;
using SYDENOR.Common.Logging;
using SYDENOR.Common.SocialNetwork;
using SocialNetwork.Permissions;
using XLog;

namespace BRITEVEX.Social.Facebook.Permissions
{
    public class PermissionsCommand
    {
        private static readonly Logger Log = LogManager.Default.GetLogger($"{nameof(PermissionsCommand)}");

        private readonly IEventStreaming                      _eventStreaming;
        private readonly IPermissionsManager                    _permissionsManager;
        private readonly IEventStreamPermissionEventsProvider _eventProvider;

        public PermissionsCommand(IEventStreaming                      eventStreaming,
                                  IPermissionsManager                    permissionsManager,
                                  IEventStreamPermissionEventsProvider eventProvider)
        {
            _eventStreaming    = eventStreaming;
            _permissionsManager = permissionsManager;
            _eventProvider     = eventProvider;
        }

        /// <summary>
        /// Only SocialNetworkException becomes false. Any other exception propagates after
        /// AcquirePermissionsAsync has streamed a decline event.
        /// </summary>
        public async Task<bool> AcquirePermission(string source, params Permission[] requestedPermissions)
        {
            try
            {
                return await AcquirePermissionsAsync(source, requestedPermissions);
            }
            catch (SocialNetworkException)
            {
                return false;
            }
        }

        private async Task<bool> AcquirePermissionsAsync(string source, params Permission[] requestedPermissions)
        {
            // string.Join uses each Permission's ToString, and the same comma-separated text goes
            // to both the log and every streamed event.
            var permissionsList = string.Join(",", requestedPermissions);

            Log.Info(LogCategory.Social, "Acquiring permissions: " + permissionsList);

            try
            {
                // The show event is sent before the request, so every attempt emits show followed
                // by either approve or decline.
                _eventStreaming.SendEvent(_eventProvider.CreatePermissionRequestShowEvent(permissionsList, source));

                var granted = await RequestPermissionsAsync(requestedPermissions);

                var resultEvent = granted
                                  ? _eventProvider.CreatePermissionRequestApproveEvent(permissionsList, source)
                                  : _eventProvider.CreatePermissionRequestDeclineEvent(permissionsList, source);

                _eventStreaming.SendEvent(resultEvent);

                return granted;
            }
            catch (System.Exception ex)
            {
                // The failure path also streams a decline event before rethrowing, so event
                // consumers see a decline even when the request threw.
                Log.Error(LogCategory.Social, "Unable to request new permissions " + permissionsList, ex);

                _eventStreaming.SendEvent(_eventProvider.CreatePermissionRequestDeclineEvent(permissionsList, source));

                throw;
            }
        }

        private async Task<bool> RequestPermissionsAsync(params Permission[] requestedPermissions)
        {
            var receivedPermissions =
                await _permissionsManager.RequestPermissionsAsync(requestedPermissions);

            // Access is granted only if every requested permission was received; extra granted
            // permissions do not matter. Example: requesting {A, B} and receiving {A} gives false.
            // An empty request gives true.
            return receivedPermissions.IsSupersetOf(requestedPermissions);
        }
    }
}
