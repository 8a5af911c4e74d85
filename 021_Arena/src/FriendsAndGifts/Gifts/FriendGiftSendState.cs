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
	}
}
