/*
 * A plain friend record, plus a kind used to filter friends.
 */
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
			/// <summary>
			/// The enum has only two distinct values: App, AppUser and Playing equal InGame, and
			/// Invitable equals All.
			/// </summary>
			App = InGame,
			AppUser = InGame,
			Invitable = All,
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
