/*
 * Pairs one icon's position info with the animation info for that icon, as an item of the icons
 * animation feature DTO.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Dto.IconsAnimation
{
    public class IconsAnimationFeatureInfo
    {
		public readonly ReelLinePositionIconInfo IconInfo;
        public readonly IIconAnimationInfo IconAnimationInfo;

        public IconsAnimationFeatureInfo(ReelLinePositionIconInfo iconInfo, IIconAnimationInfo iconAnimationInfo)
        {
			IconInfo = iconInfo;
            IconAnimationInfo = iconAnimationInfo;
        }
    }
}
