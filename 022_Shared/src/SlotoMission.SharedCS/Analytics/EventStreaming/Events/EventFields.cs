/*
 * Holds the literal field keys written into events, each starting with "#". The constant's value
 * is the key placed in the payload. Renaming a constant changes only code, but editing its string
 * changes the field name that receivers see. UserStatus sits last and follows the same "#" pattern
 * as the rest.
 */
namespace BRITEVEX.Analytics.EventStreaming.Events
{
    public class EventFields
    {
        public const string AppVersion = "#app_version";
        public const string ClientRuntimeGuid = "#client_runtime_guid";
        public const string ClientTimestamp = "#client_timestamp";
        public const string ClientType = "#client_type";
        public const string Device = "#device";
        public const string Facility = "#facility";
        public const string Language = "#language";
        public const string LoginMode = "#login_mode";
        public const string OsName = "#os_name";
        public const string OsVersion = "#os_version";
        public const string PaymentMethod = "#payment_method";
        public const string PlatformType = "#platform_type";
        public const string Reach = "#reach";
        public const string SessionId = "#session_id";
        public const string TierId = "#tier_id";
        public const string UserBalance = "#user_balance";
        public const string UserGroup = "#user_group";
        public const string UserId = "#user_id";
        public const string UserLevel = "#user_level";
        public const string UserLocalTime = "#user_local_time";
        public const string UserTier = "#user_tier";
        public const string UserXp = "#user_xp";
		public const string UserStatus = "#user_status";
	}
}
