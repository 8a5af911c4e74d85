/*
 * Per-engine view info. Each instance carries its own current and previous view DTOs, while
 * resource lookups by path are forwarded to a common view info. Engines given the same common
 * instance therefore share its resources.
 */
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent.MultiEngine
{
    public class MultiEngineFeatureBuilderViewInfo : IFeatureBuilderViewInfo
    {
        /// <summary>
        /// Not checked for null; if it is null, both lookup methods throw NullReferenceException.
        /// </summary>
        private readonly IFeatureBuilderViewInfo _commonFeatureBuilderViewInfo;

        public IFeatureViewDto CurrentFeatureViewDto { get; private set; }
        public IFeatureViewDto PreviousFeatureViewDto { get; private set; }

        public MultiEngineFeatureBuilderViewInfo(IFeatureViewDto currentFeatureViewDto, IFeatureViewDto previousFeatureViewDto, IFeatureBuilderViewInfo commonFeatureBuilderViewInfo)
        {
            CurrentFeatureViewDto = currentFeatureViewDto;
            PreviousFeatureViewDto = previousFeatureViewDto;
            _commonFeatureBuilderViewInfo = commonFeatureBuilderViewInfo;
        }

        public ResourceReference GetResourceReferenceByPath(string resourcePath)
        {
           return _commonFeatureBuilderViewInfo.GetResourceReferenceByPath(resourcePath);
        }

        public ResourceReference[] GetAllResourceReferencesByPath(string resourcePath)
        {
            return _commonFeatureBuilderViewInfo.GetAllResourceReferencesByPath(resourcePath);
        }
    }
}
