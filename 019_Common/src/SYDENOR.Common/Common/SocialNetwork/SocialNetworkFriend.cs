using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SYDENOR.Common.Misc;

namespace SYDENOR.Common.SocialNetwork
{
	public class SocialNetworkFriend
	{
		public enum Kind
		{
			InGame,
			All,
			// The gift sender's name for friends who play the app.
			App = InGame,
			// The friends list's name for them (FriendsPopupController).
			AppUser = InGame,
			// The invite popup's name for the friends it may invite: all of them, as FacebookSocialNetwork asks for FriendCategory.Invitable when the kind is not InGame.
			Invitable = All,
			// MiniGame37's players provider's name for them.
			Playing = InGame
		}

		public string FullName;
		public string FirstName;
		public string LastName;
		public string Id;
		public bool IsAppUser;
		public string PictureUrl;
	}
}
