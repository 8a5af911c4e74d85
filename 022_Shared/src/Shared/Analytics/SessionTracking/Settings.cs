/*
 * Reads one integer from dynamic config; session tracking counts as allowed only when it equals
 * exactly 1, and any other value disables it.
 */
using DynamicConfig;

namespace BRITEVEX.Shared.Analytics.SessionTracking
{
    public class SessionTrackingSettings
    {
        public readonly bool IsSessionTrackingAllowed;

        public SessionTrackingSettings(IDynamicConfig dynamicConfig)
        {
            IsSessionTrackingAllowed = dynamicConfig.Get<int>("session_tracking:allow_session_tracking") == 1;
        }
    }
}
