/*
 * Builds the sticky icons model for the current response and pairs each sticky icon with a flag
 * telling whether that icon is part of any winning combination. It produces three lists (previous,
 * current and new sticky icons) and runs each one through the same matching helper against the
 * response's combinations. When the next spin will be the first free spin, the full current sticky
 * list stands in for the new list. The model object is returned unchanged as the view DTO.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.StickyIcons;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.StickyIcons
{

    internal class StickyIconsCombinationFeatureDataBuilder : FeatureDataBuilderBase
    {

        public override IFeatureModelDto CustomCalculateModelDto(IResponseFeatureContext featureContext)
        {
            return new StickyIconsCombinationFeatureModelDto(GetPreviousStickyIcons(featureContext),
                                                             GetStickyIcons(featureContext),
                                                             GetNewStickyIcons(featureContext));
        }

        public override IFeatureViewDto CustomCalculateViewDto(IFeatureModelDto featureModelDto)
        {
            return (IFeatureViewDto)featureModelDto;
        }

        /// <summary>
        /// Virtual so a subclass can choose another source list; whatever it returns is still
        /// matched against the combinations.
        /// </summary>
        protected virtual IEnumerable<StickyIconsCombinationInfo> GetStickyIcons(IResponseFeatureContext featureContext)
        {
            return GetStickyIconsWithCombination(featureContext, featureContext.CurrentResponse.StickyIcons.StickyIcons);
        }

        private IEnumerable<StickyIconsCombinationInfo> GetPreviousStickyIcons(IResponseFeatureContext featureContext)
        {
            return GetStickyIconsWithCombination(featureContext,
                                                 featureContext.CurrentResponse.StickyIcons.PreviousStickyIcons);
        }

        private IEnumerable<StickyIconsCombinationInfo> GetNewStickyIcons(IResponseFeatureContext featureContext)
        {
            // Entering free spins uses every current sticky icon as new, so all of them are
            // treated as freshly stuck for the first free spin.
            return
                featureContext.CurrentResponse.Spin.NextSpinWillBeFirstFreeSpin
                    ? GetStickyIconsWithCombination(featureContext,
                                                    featureContext.CurrentResponse.StickyIcons.StickyIcons)
                    : GetStickyIconsWithCombination(featureContext, featureContext.CurrentResponse.StickyIcons.NewStickyIcons);
        }

        private IEnumerable<StickyIconsCombinationInfo> GetStickyIconsWithCombination(IResponseFeatureContext featureContext, IEnumerable<ReelLinePositionIconInfo> stickyIcons)
        {
            // The combinations are materialised once per call, so each sticky icon's Any() scan
            // reuses one array instead of enumerating GetAll again.
            var combination = featureContext.CurrentResponse.Combination.GetAll().ToArray();
            // An icon counts as in a winline when some combination's Icons hold an entry that
            // Equals it. Select is deferred, so the flags are computed when the returned sequence
            // is enumerated.
            return stickyIcons.Select(stickyIcon =>
                                          new StickyIconsCombinationInfo(stickyIcon,
                                                                         combination.Any(combinationInfo => combinationInfo.Icons.Any(info => info.Equals(stickyIcon)))));
        }
    }
}
