/*
 * Carries three sets of sticky icon combinations: previous, current and newly added. Each is
 * stored as the given enumerable.
 */
using System.Collections.Generic;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.Builders.StickyIcons;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Dto.StickyIcons
{
	/// <summary>
	/// Internal to this assembly. The enumerables are stored as given, not copied, so a lazy
	/// sequence would be evaluated each time it is read.
	/// </summary>
	class StickyIconsCombinationFeatureModelDto : IFeatureModelDto, IFeatureViewDto
	{
		public readonly IEnumerable<StickyIconsCombinationInfo> PreviousStickyIcons;
		public readonly IEnumerable<StickyIconsCombinationInfo> StickyIcons;
		public readonly IEnumerable<StickyIconsCombinationInfo> NewStickyIcons;

		public StickyIconsCombinationFeatureModelDto(IEnumerable<StickyIconsCombinationInfo> previousStickyIcons,
			IEnumerable<StickyIconsCombinationInfo> stickyIcons,
			IEnumerable<StickyIconsCombinationInfo> newStickyIcons)
		{
			PreviousStickyIcons = previousStickyIcons;
			StickyIcons = stickyIcons;
			NewStickyIcons = newStickyIcons;
		}
	}
}
