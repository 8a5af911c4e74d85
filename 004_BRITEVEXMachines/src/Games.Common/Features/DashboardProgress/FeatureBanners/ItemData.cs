/*
 * Immutable pair of a reel position and an item index, shared by dashboard progress banner items.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features.DashboardProgress
{
	public class ItemData
	{
		public readonly PositionInReels Position;
		public readonly int ItemIndex;

		public ItemData(PositionInReels position, int itemIndex)
		{
			Position = position;
			ItemIndex = itemIndex;
		}
	}
}
