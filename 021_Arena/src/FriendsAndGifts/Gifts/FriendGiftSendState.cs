namespace BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts
{
	public enum FriendGiftSendState
	{
		NotSent,
		SentToday,
		SentNow,
		SendingFailed,
		// the gifts popup's name for a gift sent back now
		SendingFinishedSuccessfuly = SentNow,
		// the gift list item's name for a friend who may still be sent a gift back
		Available = NotSent,
	}
}
