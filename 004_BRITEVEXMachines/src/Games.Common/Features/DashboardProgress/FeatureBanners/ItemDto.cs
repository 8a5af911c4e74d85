/*
 * Adds a win amount to ItemData, fixed at construction like the inherited fields.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features.DashboardProgress
{
	public class ItemDto : ItemData
	{
		public readonly double WinValue;

		public ItemDto(PositionInReels position, int itemIndex, double winValue) : base(position, itemIndex)
		{
			WinValue = winValue;
		}
	}
}
