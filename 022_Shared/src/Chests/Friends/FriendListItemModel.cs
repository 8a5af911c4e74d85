/*
 * Mutable row model for a friends list: public fields for place, level, balance and gift state, an
 * avatar URI built by an injected delegate, and two click events raised through the Fire methods.
 */
using System;
using SYDENOR.Common.SocialNetwork;

namespace BRITEVEX.Arena.Arena.FriendsAndGifts.Friends
{
	public class FriendListItemModel
	{
		public enum GiftState
		{
			CanSendGift,
			SentGiftEarlier,
			SentCoins,
			SentSpins,

			/// <summary>
			/// SendGift and HappyFriend are aliases that share the values of CanSendGift and
			/// SentGiftEarlier, so they compare equal and ToString may print either name.
			/// </summary>
			SendGift = CanSendGift,
			HappyFriend = SentGiftEarlier
		}

		private readonly UserAvatarUriDelegate _avatarUriFunc;

		public string Id;

		public int Place;

		public long Level;

		public double Balance;

		public string FirstName;

		public bool IsMe;

		public GiftState GiftStatus;

		/// <summary>
		/// Empty delegates let FireSendFreeCoins and FireSendFreeSpins raise the events without a
		/// null check.
		/// </summary>
		public event Action SendFreeCoinsClicked = delegate { };

		public event Action SendFreeSpinsClicked = delegate { };

		public FriendListItemModel(UserAvatarUriDelegate avatarUriFunc)
		{
			_avatarUriFunc = avatarUriFunc;
		}

		public string GetAvatarUri(Evtero.Size size)
		{
			return _avatarUriFunc(Id, size.Width, size.Height);
		}

		public void FireSendFreeCoins()
		{
			SendFreeCoinsClicked();
		}

		public void FireSendFreeSpins()
		{
			SendFreeSpinsClicked();
		}

		public override string ToString()
		{
			return string.Format("FriendListItemModel(Name: {0}, Place: {1}, Level: {2}, Gift: {3})", FirstName, Place, Level, GiftStatus);
		}
	}
}
