/*
 * Send states; SendingFinishedSuccessfuly equals SentNow and Available equals NotSent.
 */
namespace BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts
{
	public enum FriendGiftSendState
	{
		NotSent,
		SentToday,
		SentNow,
		SendingFailed,
		SendingFinishedSuccessfuly = SentNow,
		Available = NotSent,
	}
}
