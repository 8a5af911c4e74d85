/*
 * Extends the sticky icons feature model with the board positions where two or more moving icons
 * landed together. The base builder produces the sticky icon data. Then the current response's
 * MOVING_ICON triggers are filtered by the configured trigger id and the StickyIcons win type. The
 * resulting positions are combined with the base data in a DTO that serves as both model and view
 * data.
 */
using System.Linq;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.Builders.StickyIcons;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.IconChangers;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.StickyIcons;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.RoamingStickyWildWithMultipliers
{
    public class RoamingStickyWildWithMultipliersDataBuilder : StickyIconsFeatureDataBuilder
    {
        private readonly int _movingIconTriggerId;

        public RoamingStickyWildWithMultipliersDataBuilder(int movingIconTriggerId = 0)
        {
            _movingIconTriggerId = movingIconTriggerId;
        }

        /// <summary>
        /// The base result must be a StickyIconsFeatureModelDto. Any other type makes the cast
        /// throw.
        /// </summary>
        public override IFeatureModelDto CustomCalculateModelDto(IResponseFeatureContext featureContext)
        {
            var stickyFeatureDto = (StickyIconsFeatureModelDto)base.CustomCalculateModelDto(featureContext);
            // Moves with target -1 are dropped. Target positions reached by more than one move are
            // kept, each once. For example, targets [4, 4, 7, -1] give [4].
            var locationsWithMerge = featureContext.CurrentResponse.FeaturesTrigger
                .ByTriggerType("MOVING_ICON")
                .ByTriggerIds(_movingIconTriggerId)
                .ByWinType(FeaturesType.StickyIcons)
                .GetMoveIconValues()
                .ToArray() // materialize ienum here
                .Where(x => x.toPosition != -1)
                .GroupBy(x => x.toPosition)
                .Where(grp => grp.Count() > 1)
                .SelectMany(x => x)
                .Select(x => x.toPosition)
                .Distinct()
                .ToArray();

            return new RoamingStickyWildWithMultipliersModelDto(stickyFeatureDto, locationsWithMerge);
        }
       
    }

    /// <summary>
    /// Carries the base sticky data alongside the merge positions, which the action source checks
    /// to decide which wilds reveal their multiplier.
    /// </summary>
    class RoamingStickyWildWithMultipliersModelDto : IFeatureModelDto, IFeatureViewDto
    {
        public readonly int[] LocationsWithMerge;
        public readonly StickyIconsFeatureModelDto StickyDto;

        public RoamingStickyWildWithMultipliersModelDto(StickyIconsFeatureModelDto stickyDto, int[] locationsWithMerge)
        {
            StickyDto = stickyDto;
            LocationsWithMerge = locationsWithMerge;
        }
    }
}
