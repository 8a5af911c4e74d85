/*
 * Holds one leaderboard row. The avatar URI is built on demand by an injected delegate from the
 * row's Id and a requested size.
 */
using SYDENOR.Common.Helpers;
using SYDENOR.Common.SocialNetwork;
using BRITEVEX.Shared.Services;

namespace BRITEVEX.Arena.Arena.FriendsAndGifts.Friends
{
	public class LeaderboardListItemModel
	{
		private readonly UserAvatarUriDelegate _avatarUriFunc;

		public string Id;

		public int Place;

		public long Level;

		public string FirstName;

		public bool IsMe;

		public bool IsLastPlace;

		public LeaderboardListItemModel(UserAvatarUriDelegate avatarUriFunc)
		{
			_avatarUriFunc = avatarUriFunc;
		}

		public string GetAvatarUri(Evtero.Size size)
		{
			// For a 100×100 size, this calls the delegate with (Id, 100, 100).
			return _avatarUriFunc(Id, size.Width, size.Height);
		}

		public override string ToString()
		{
			// Id and the flags are left out of the text.
			return string.Format("LeaderboardListItemModel(Name: {0}, Place: {1}, Level: {2})", FirstName, Place, Level);
		}
	}
}
