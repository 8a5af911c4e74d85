/*
 * Builds the sticky icons model by copying the previous, current and new sticky icon lists
 * straight from the current response's sticky icon data, with no filtering or win matching.
 * GetStickyIcons is virtual, so a subclass can choose a different current list while the other two
 * stay fixed. The model object itself is returned as the view DTO.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.StickyIcons;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.StickyIcons
{
    public class StickyIconsFeatureDataBuilder : FeatureDataBuilderBase
    {
        public override IFeatureModelDto CustomCalculateModelDto(IResponseFeatureContext featureContext)
        {
            return new StickyIconsFeatureModelDto(GetPreviousStickyIcons(featureContext), GetStickyIcons(featureContext),GetNewStickyIcons(featureContext));
        }

        private IEnumerable<ReelLinePositionIconInfo> GetPreviousStickyIcons(IResponseFeatureContext featureContext)
        {
            return featureContext.CurrentResponse.StickyIcons.PreviousStickyIcons;
        }

        /// <summary>
        /// TransformedStickyIconsFeatureDataBuilder overrides this to return the new sticky icons
        /// on a free spin that added free spins.
        /// </summary>
        protected virtual IEnumerable<ReelLinePositionIconInfo> GetStickyIcons(IResponseFeatureContext featureContext)
        {
            return featureContext.CurrentResponse.StickyIcons.StickyIcons;
        }

        private IEnumerable<ReelLinePositionIconInfo> GetNewStickyIcons(IResponseFeatureContext featureContext)
        {
            return featureContext.CurrentResponse.StickyIcons.NewStickyIcons;
        }

        public override IFeatureViewDto CustomCalculateViewDto(IFeatureModelDto featureModelDto)
        {
            return (IFeatureViewDto)featureModelDto;
        }
    }
}
