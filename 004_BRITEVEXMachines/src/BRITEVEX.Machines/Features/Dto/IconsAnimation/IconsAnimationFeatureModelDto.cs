/*
 * Model and view DTO holding the read-only list of per-icon animation entries for an icons
 * animation feature.
 */
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Dto.IconsAnimation
{
	public class IconsAnimationFeatureDto : IFeatureModelDto, IFeatureViewDto
    {
		public readonly IReadOnlyList<IconsAnimationFeatureInfo> IconAnimationInfos;

		public IconsAnimationFeatureDto(IReadOnlyList<IconsAnimationFeatureInfo> iconAnimationInfos)
		{
			IconAnimationInfos = iconAnimationInfos;
		}
	}
}
