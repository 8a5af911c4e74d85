/*
 * Collect states; Available aliases NotCollected, so both equal zero.
 */
namespace BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts
{
	public enum FriendGiftCollectState
	{
		NotCollected,
		Collected,
		Available = NotCollected,
	}
}
