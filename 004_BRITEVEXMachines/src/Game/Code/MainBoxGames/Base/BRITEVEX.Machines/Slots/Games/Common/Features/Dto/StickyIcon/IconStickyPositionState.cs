/*
 * Records the sticky state of the icon at one reel and line position. A wrapper adds a multiplier
 * and a flag telling whether that multiplier changed.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Builders.StickyIcon;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Dto.StickyIcon
{
	public class IconStickyPositionState
	{
		public readonly StickyState State;
		public readonly int ReelIndex;
		public readonly int LineIndex;

		/// <summary>
		/// The parameter order is reel, line, state, which differs from the field order.
		/// </summary>
		public IconStickyPositionState(int reelIndex, int lineIndex, StickyState state)
		{
			State = state;
			ReelIndex = reelIndex;
			LineIndex = lineIndex;
		}
	}

	public class IconStickyPositionStateWithMultiplier
	{
		public readonly IconStickyPositionState IconStickyWildInfo;
		public readonly int Multiplier;
		public readonly bool IsChangeMultiplier;

		public IconStickyPositionStateWithMultiplier(IconStickyPositionState iconStickyWildInfo, int multiplier,
			bool isChangeMultiplier)
		{
			IconStickyWildInfo = iconStickyWildInfo;
			Multiplier = multiplier;
			IsChangeMultiplier = isChangeMultiplier;
		}
	}
}
