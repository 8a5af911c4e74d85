/*
 * Declares the minimum user identity: a read-only string UserId.
 */
namespace BRITEVEX.Social.User
{
	public interface IIdentifiedUser
	{
		string UserId { get; }
	}
}
