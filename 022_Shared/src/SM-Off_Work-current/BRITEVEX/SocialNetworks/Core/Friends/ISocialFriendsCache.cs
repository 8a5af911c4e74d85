/*
 * Declares friend lookup by id, the full friend array, and an asynchronous cache update.
 */
using System.Threading.Tasks;
using SYDENOR.Common.SocialNetwork;
using SocialNetwork.Features;

namespace BRITEVEX.Social.Friends
{
	public interface ISocialFriendsCache
	{
		SocialNetworkFriend GetFriendById(string friendId);
		SocialNetworkFriend[] GetAllFriends();
		Task UpdateFriendsCache();
	}
}
