/*
 * Passes the filtered icons to animate from the data builder to the action source, acting as both
 * model and view DTO.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.CompositeIconsFeatures.IconsAnimationFeature
{
    internal class IconsAnimationModelDto : IFeatureModelDto, IFeatureViewDto
    {
        /// <summary>
        /// Each entry supplies the game field, reel, line and icon id the action source uses.
        /// </summary>
        public readonly List<ReelLinePositionIconInfo> AnimationIconsInfo;

        public IconsAnimationModelDto(List<ReelLinePositionIconInfo> animationIconsInfo)
        {
            AnimationIconsInfo = animationIconsInfo;
        }
    }
}
