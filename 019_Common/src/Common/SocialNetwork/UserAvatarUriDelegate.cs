/*
 * Builds an avatar URI string from a user id and a requested width and height.
 */
using SYDENOR.Common.Resources.Cache;

namespace SYDENOR.Common.SocialNetwork
{
	public delegate string UserAvatarUriDelegate(string id, int width, int height);
}
