namespace SYDENOR.Common.SocialNetwork
{
	/// <summary>
	/// A player's avatar as a notification shows it: the player's social id and the social network's way of
	/// making an avatar address at a size (IUserAvatarProvider.GetUserAvatarUriDelegateOrStub).
	/// </summary>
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
