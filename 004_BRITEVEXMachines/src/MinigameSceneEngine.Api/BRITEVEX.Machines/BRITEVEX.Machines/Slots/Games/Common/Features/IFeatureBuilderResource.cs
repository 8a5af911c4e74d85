using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new;

namespace BRITEVEX.Machines.Slots.Games.Common.Features
{
    public interface IFeatureBuilderResource
    {
        ResourceReference GetResourceReferenceByPath(List<ResourceReference> resourceReferencesList, string resourcePath);

        /// <summary>
        /// Возвращает *ВСЕ* ресурсы удовлетворяющие пути *resourcePath*, и если не найдено ни одного то вернёт пустой массив
        /// </summary>
        ResourceReference[] GetAllResourceReferencesByPath(List<ResourceReference> resourceReferencesList, string resourcePath);
    }
}
