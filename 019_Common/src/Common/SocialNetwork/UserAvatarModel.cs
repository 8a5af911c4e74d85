/*
 * Pairs a user id with an avatar URI delegate and passes that id and the requested dimensions to
 * the delegate on each call.
 */
namespace SYDENOR.Common.SocialNetwork
{
	public class UserAvatarModel
	{
		private readonly UserAvatarUriDelegate _getAvatarUri;

		public UserAvatarModel(string userSnId, UserAvatarUriDelegate getAvatarUri)
		{
			UserSnId = userSnId;
			_getAvatarUri = getAvatarUri;
		}

		public string UserSnId { get; private set; }

		public string GetUserAvatarUri(int width, int height)
		{
			return _getAvatarUri(UserSnId, width, height);
		}
	}
}
