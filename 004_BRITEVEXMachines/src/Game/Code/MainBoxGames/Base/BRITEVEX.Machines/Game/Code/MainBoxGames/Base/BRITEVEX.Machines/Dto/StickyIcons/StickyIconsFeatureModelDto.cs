/*
 * Carries three sticky-icon sets for one step: the previous set, the current set and the newly
 * added set. Each is stored as the given enumerable, without copying or evaluating it.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Dto.StickyIcons
{
	public class StickyIconsFeatureModelDto : IFeatureModelDto, IFeatureViewDto
	{
		/// <summary>
		/// The three sets are not checked against one another; the caller decides what each one
		/// holds.
		/// </summary>
		public readonly IEnumerable<ReelLinePositionIconInfo> PreviousStickyIcons;
		public readonly IEnumerable<ReelLinePositionIconInfo> StickyIcons;
		public readonly IEnumerable<ReelLinePositionIconInfo> NewStickyIcons;

		public StickyIconsFeatureModelDto(IEnumerable<ReelLinePositionIconInfo> previousStickyIcons,
			IEnumerable<ReelLinePositionIconInfo> stickyIcons,
			IEnumerable<ReelLinePositionIconInfo> newStickyIcons)
		{
			PreviousStickyIcons = previousStickyIcons;
			StickyIcons = stickyIcons;
			NewStickyIcons = newStickyIcons;
		}
	}
}
