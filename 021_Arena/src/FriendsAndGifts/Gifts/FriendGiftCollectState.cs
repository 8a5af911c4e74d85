namespace BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts
{
	public enum FriendGiftCollectState
	{
		NotCollected,
		Collected,
		// the gift list item's name for a gift still to collect
		Available = NotCollected,
	}
}
