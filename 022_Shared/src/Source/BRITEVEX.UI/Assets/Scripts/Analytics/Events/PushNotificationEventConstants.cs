/*
 * Internal constant holding the event-stream feature id as the string "4".
 */
namespace BRITEVEX.Shared.Analytics.Events
{
    internal static class PushNotificationEventConstants
    {
        public const string EventStreamFeatureId = "4";
    }
}
