/*
 * Supplies a feature data builder that produces nothing: both the model calculation and the view
 * calculation return null for any input, so any caller that uses this builder receives no feature
 * data.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Info;
using SM.ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders
{
    public sealed class StubFeatureDataBuilder : FeatureDataBuilderBase
    {
        public override IFeatureModelDto CustomCalculateModelDto(IResponseFeatureContext featureContext)
        {
            return null;
        }

        public override IFeatureViewDto CustomCalculateViewDto(IFeatureModelDto featureModelDto)
        {
            return null;
        }
    }
}
