/*
 * Declares read-only access to the current SocialNetworkUser.
 */
using SocialNetwork.Features;

namespace BRITEVEX.Social.User
{
	public interface ISocialUserCache
	{
		SocialNetworkUser CurrentUser { get; }
	}
}
