/*
 * Builds the model for an icon animation feature. CalculateCustomData first produces per-position
 * free spin infos, which are passed to both abstract hooks. GetFeatureIconInfos picks the icon
 * cells, and GetIconAnimationInfo gives each cell its animation data. Each pair becomes an
 * IconsAnimationFeatureInfo inside an IconsAnimationFeatureDto, and that same object also serves
 * as the view DTO.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.IconsAnimation
{
    using System.Collections.Generic;
    using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
    using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
    using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.IconsAnimation;
    using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
    using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.NumbersDrawing;
    using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

    public abstract class IconsAnimationFeatureDataBuilderBase : FeatureDataBuilderBase
    {
        protected abstract IEnumerable<ReelLinePositionIconInfo> GetFeatureIconInfos(IResponseFeatureContext featureContext, FreeSpinsPerPositionInfo[] freeSpinsPerPositionInfos);

        protected abstract IIconAnimationInfo GetIconAnimationInfo(ReelLinePositionIconInfo iconInfo, IResponseFeatureContext featureContext, FreeSpinsPerPositionInfo[] freeSpinsPerPositionInfos);

        public override IFeatureModelDto CustomCalculateModelDto(IResponseFeatureContext featureContext)
        {
            FreeSpinsPerPositionInfo[] freeSpinsPerPositionInfos = this.CalculateCustomData(featureContext);

            var iconsAnimationFeatureInfos = new List<IconsAnimationFeatureInfo>();

            IEnumerable<ReelLinePositionIconInfo> reelLineIconInfos = this.GetFeatureIconInfos(featureContext, freeSpinsPerPositionInfos);
            // The cells are enumerated once and kept in the order the hook yields them; an empty
            // sequence gives a DTO with an empty list.
            foreach (var iconInfo in reelLineIconInfos)
            {
                IIconAnimationInfo iconAnimationInfo = this.GetIconAnimationInfo(iconInfo, featureContext, freeSpinsPerPositionInfos);
                iconsAnimationFeatureInfos.Add(new IconsAnimationFeatureInfo(iconInfo, iconAnimationInfo));
            }

            return new IconsAnimationFeatureDto(iconsAnimationFeatureInfos);
        }

        protected virtual FreeSpinsPerPositionInfo[] CalculateCustomData(IResponseFeatureContext featureContext)
        {
            // The default is an empty array rather than null, so the hooks can iterate it without
            // a check.
            return new FreeSpinsPerPositionInfo[0];
        }

        public override IFeatureViewDto CustomCalculateViewDto(IFeatureModelDto featureModelDto)
        {
            // The model DTO is returned as the view DTO; the cast throws if it does not implement
            // IFeatureViewDto.
            return (IFeatureViewDto)featureModelDto;
        }
    }
}
