using Evtero;

namespace SYDENOR.Common.SocialNetwork
{
	// The addresses of the players' avatars (any player's by id, the current player's) at a size, and the social network's
	// way of making them (a stand-in when the network has none).
	public interface IUserAvatarProvider
	{
		string GetUserAvatarUri(string userId, Size size);

		string GetUserAvatarUri(string userId, int width, int height);

		string GetCurrentUserAvatarUri(int width, int height);

		string GetCurrentUserAvatarUri(Size size);

		UserAvatarUriDelegate GetUserAvatarUriDelegateOrStub();
	}
}
