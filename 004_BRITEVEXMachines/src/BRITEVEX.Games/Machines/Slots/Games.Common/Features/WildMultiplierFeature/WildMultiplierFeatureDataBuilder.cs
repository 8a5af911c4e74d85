/*
 * Builds the wild-multiplier data. The model DTO is every cell of the response combination whose
 * icon id matches the configured id, wrapped in a FlyIconModelDto that the action source later
 * reads.
 */
using System.Linq;
using BRITEVEX.Machines.Networking.Infos;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.FlyIcons;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.WildMultiplierFeature
{
    public class WildMultiplierFeatureDataBuilder : FeatureDataBuilderBase
    {
        private readonly int _iconsId;

        public WildMultiplierFeatureDataBuilder(int iconsId)
        {
            _iconsId = iconsId;
        }

        public override IFeatureModelDto CustomCalculateModelDto(IResponseFeatureContext featureContext)
        {
            return new FlyIconModelDto(featureContext.CurrentResponse.Combination.GetAll().GetIconsByIconIds(_iconsId).ToArray());
        }

        /// <summary>
        /// The model is reused as the view DTO; the as cast yields null if it does not implement
        /// IFeatureViewDto.
        /// </summary>
        public override IFeatureViewDto CustomCalculateViewDto(IFeatureModelDto featureModelDto)
        {
            return featureModelDto as IFeatureViewDto;
        }
    }
}
