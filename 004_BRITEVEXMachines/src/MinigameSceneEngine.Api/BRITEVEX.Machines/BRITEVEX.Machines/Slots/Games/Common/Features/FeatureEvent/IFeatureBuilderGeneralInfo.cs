using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent
{
    //не смешивать в одном в объекте View и Model
    public interface IFeatureBuilderGeneralInfo
    {
        string Id { get; }

        bool IsAvailable { get; }

        IFeatureModelDto FeatureModelDto { get; }
    }
}
