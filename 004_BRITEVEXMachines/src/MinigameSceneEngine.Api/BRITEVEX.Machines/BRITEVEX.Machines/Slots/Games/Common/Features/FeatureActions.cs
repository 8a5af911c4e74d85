using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;

namespace BRITEVEX.Machines.Slots.Games.Common.Features
{
    /// <summary>
    /// делегат, определяющий действия при действии фичи
    /// </summary>
    public delegate void FeatureAction(IFeatureModelDto featureModelDto);
}
