/*
 * Holds the static settings the early loading analytics use: the endpoint, timeout, dispatch size,
 * base fields sent with every event, and one loading-step event tied to one sub group. Values
 * beginning with # match variable names such as #client_type, which EarlyRenvatraAnalytics sets on
 * the service.
 */
namespace BRITEVEX.Arena.Bootstrap
{
    using System.Collections.Generic;
    using global::EventStreaming;

    public static class EarlyRenvatraAnalyticsConfig
    {
        public const string EventType = "APPLICATION_LOADING_STEP";
        public const string ServiceUrl = "https://api.events-service.example/event-stream/events";
        public const int TimeoutSeconds = 10;
        public const int DispatchSize = 10;
        private const string SubGroup = "SM_LOADING";
        private const string Group = "CLIENT_INSTRUMENTATION";
        private const int Percent = 5000;

        public static readonly Dictionary<string, string> BaseInfo = new Dictionary<string, string>
        {
            { "app_version", "#app_version" },
            { "client_runtime_guid", "#client_runtime_guid" },
            { "client_timestamp", "#client_timestamp" },
            { "client_type", "#client_type" },
            { "device", "#device" },
            { "facility", "#facility" },
            { "login_mode", "#login_mode" },
            { "os_name", "#os_name" },
            { "os_version", "#os_version" },
            { "reach", "#reach" },
            { "session_id", "#session_id" },
            { "user_id", "#user_id" },
            { "user_level", "#user_level" },
            { "user_local_time", "#user_local_time" },
            { "user_balance", "#user_balance" },
            { "user_xp", "#user_xp" },
            { "user_tier", "#user_tier" }
        };

        /// <summary>
        /// Static initializers run in textual order, so Fields must stay above SubGroups, or
        /// SubGroups would capture null.
        /// </summary>
        private static readonly Dictionary<string, string> Fields = new Dictionary<string, string>
        {
            { "event_sub_group", SubGroup },
            { "action", "#action" },
            { "action_start_time", "#action_start_time" },
            { "action_execution_time", "#action_execution_time" },
        };

        /// <summary>
        /// EarlyRenvatraAnalytics replaces this event's Fields at run time with a single event_type
        /// entry.
        /// </summary>
        public static readonly Dictionary<string, EventInfo> Events = new Dictionary<string, EventInfo>
        {
            { EventType, new EventInfo(EventType, Group, SubGroup) },
        };

        public static readonly Dictionary<string, Group> SubGroups = new Dictionary<string, Group>
        {
            { SubGroup, new Group(Fields, Percent) },
        };
    }
}
