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
