/*
 * Looks up a feature's general info, its id, availability and model DTO, by feature id.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Features
{
    public interface IFeatureBuilderInfo
    {
        IFeatureBuilderGeneralInfo GetFeatureBuilderInfoById(string featureId);
    }
}
