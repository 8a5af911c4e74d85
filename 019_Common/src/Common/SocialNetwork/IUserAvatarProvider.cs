/*
 * Declares lookups of avatar URIs for a given user or the current user, by Size or by width and
 * height, plus a delegate form.
 */
using Evtero;

namespace SYDENOR.Common.SocialNetwork
{
	public interface IUserAvatarProvider
	{
		string GetUserAvatarUri(string userId, Size size);

		string GetUserAvatarUri(string userId, int width, int height);

		string GetCurrentUserAvatarUri(int width, int height);

		string GetCurrentUserAvatarUri(Size size);

		UserAvatarUriDelegate GetUserAvatarUriDelegateOrStub();
	}
}
