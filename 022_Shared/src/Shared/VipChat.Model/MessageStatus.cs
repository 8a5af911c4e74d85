/*
 * Enum of three message states: Sent, Delivered and Failed.
 */
namespace VipChat.Model
{
	public enum MessageStatus
	{
		Sent,
		Delivered,
		Failed
	}
}
