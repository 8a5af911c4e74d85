/*
 * String labels for where a Facebook call comes from. The values are lowercase words, some with
 * spaces or an underscore, unlike the upper-case constants elsewhere in this code.
 */
namespace BRITEVEX.Social.Facebook
{
	public static class FacebookCallSource
	{
		public const string LoginScreen = "login screen";
		public const string Logout = "logout";
		public const string AppRequests = "apprequests";
		public const string Share = "share";
		public const string Friends = "friends";
		public const string Permissions = "permissions";
		public const string UserInfo = "user_info";
		public const string Unknown = "unknown";
		public const string ReauthorizeDataAccess = "reauthorize data access";
	}
}
