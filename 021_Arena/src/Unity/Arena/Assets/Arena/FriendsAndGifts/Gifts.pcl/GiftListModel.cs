/*
 * Plain data holder: gift list items with counters, limits and a collect-all flag.
 */
namespace BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts {
	/// <summary>
	/// Gift list model.
	/// </summary>
	public class GiftListModel {
		/// <summary>
		/// Defaults to null until assigned.
		/// </summary>
		public GiftListItemModel[] Items;
		public long TodayCollected;
		public long SendLimit;
		public long CollectLimit;
		public bool CollectAllAvailable;
	}
}
