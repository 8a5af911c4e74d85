/*
 * Enum of three chat message owners: User, Manager and Support.
 */
namespace VipChat.Model
{
	public enum MessageOwners
	{
		User,
		Manager,
		Support
	}
}
