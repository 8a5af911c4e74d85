/*
 * Defines two event records for an event stream: one for a Facebook error and one for a step in a
 * permissions flow. Each passes a fixed message name to ESEventBase and keeps the same name in
 * msg_short. The constructors accept any objects and store their ToString() text in public string
 * fields.
 */
using EventStreaming;
using Mono.Attributes;

namespace SYDENOR.Common.SocialNetwork
{
	public class FacebookInternalErrorEvent : ESEventBase
	{
		public readonly string msg_short = "FACEBOOK_ERROR";

		public string error_code;
		public string error_description;
		public string source;
		public string request;

		/// <summary>
		/// Every argument must be non-null, because ToString() is called on it directly and a null
		/// throws NullReferenceException.
		/// </summary>
		public FacebookInternalErrorEvent(
			object errorCode,
			object errorDescription,
			object source,
			object request
		) : base("FACEBOOK_ERROR")
		{
			this.error_code = errorCode.ToString();
			this.error_description = errorDescription.ToString();
			this.source = source.ToString();
			this.request = request.ToString();
		}
	}

	public class FacebookInternalPermissionsFlowEvent : ESEventBase
	{
		public readonly string msg_short = "FACEBOOK_PERMISSIONS_FLOW";

		public string action;
		public string permissions;
		public string source;
		public string popup;

		public FacebookInternalPermissionsFlowEvent(
			object action,
			object permissions,
			object source,
			object popup
		) : base("FACEBOOK_PERMISSIONS_FLOW")
		{
			this.action = action.ToString();
			this.permissions = permissions.ToString();
			this.source = source.ToString();
			this.popup = popup.ToString();
		}
	}
}
