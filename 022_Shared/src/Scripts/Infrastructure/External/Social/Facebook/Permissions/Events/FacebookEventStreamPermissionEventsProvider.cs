/*
 * Builds the FACEBOOK_PERMISSIONS_FLOW events that PermissionsCommand streams around a permission
 * request. Each factory method differs only in its action value. A null source becomes "unknown",
 * and popup is always empty.
 */
using EventStreaming;
using SYDENOR.Common.EventStreaming;

namespace BRITEVEX.Social.Facebook.Permissions.Events
{
    public class FacebookEventStreamPermissionEventsProvider : IEventStreamPermissionEventsProvider
    {
        /// <summary>
        /// Substituted for a null source so the streamed source field is never null.
        /// </summary>
        private const string UnknownSource = "unknown";

        public EventStreamEvent CreatePermissionRequestShowEvent(string permissions, string source)
        {
            return new FacebookInternalPermissionsFlowEvent("PERMISSION_REQUEST_SHOW", permissions, source ?? UnknownSource, string.Empty);
        }

        public EventStreamEvent CreatePermissionRequestApproveEvent(string permissions, string source)
        {
            return new FacebookInternalPermissionsFlowEvent("PERMISSION_REQUEST_APPROVE", permissions, source ?? UnknownSource, string.Empty);
        }

        public EventStreamEvent CreatePermissionRequestDeclineEvent(string permissions, string source)
        {
            return new FacebookInternalPermissionsFlowEvent("PERMISSION_REQUEST_DECLINE", permissions, source ?? UnknownSource, string.Empty);
        }
    }

    /// <summary>
    /// Stream event whose four fields, action, permissions, source and popup, are set in that order
    /// from the constructor arguments.
    /// </summary>
    internal class FacebookInternalPermissionsFlowEvent : EventStreamEvent
    {
        public FacebookInternalPermissionsFlowEvent(string action, string permissions, string source, string popup) : base("FACEBOOK_PERMISSIONS_FLOW")
        {
            Fields = new[]
                     {
                         new System.Collections.Generic.KeyValuePair<string, string>("action", action),
                         new System.Collections.Generic.KeyValuePair<string, string>("permissions", permissions),
                         new System.Collections.Generic.KeyValuePair<string, string>("source", source),
                         new System.Collections.Generic.KeyValuePair<string, string>("popup", popup)
                     }
                ;
        }
    }
}
