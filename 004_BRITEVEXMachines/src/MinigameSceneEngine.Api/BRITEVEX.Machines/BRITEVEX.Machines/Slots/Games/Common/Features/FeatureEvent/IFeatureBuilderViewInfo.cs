using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent
{
    //не смешивать в одном в объекте View и Model
    public interface IFeatureBuilderViewInfo
    {
        IFeatureViewDto CurrentFeatureViewDto { get; }

        IFeatureViewDto PreviousFeatureViewDto { get; }

        /// <summary>
        /// ищет ResourceReference в списке всех ResourceReference из GameStateMachine
        /// </summary>
        ResourceReference GetResourceReferenceByPath(string resourcePath);

        /// <summary>
        /// Возвращает *ВСЕ* ресурсы удовлетворяющие пути *resourcePath*, и если не найдено ни одного то вернёт пустой массив
        /// </summary>
        ResourceReference[] GetAllResourceReferencesByPath(string resourcePath);
    }
}
