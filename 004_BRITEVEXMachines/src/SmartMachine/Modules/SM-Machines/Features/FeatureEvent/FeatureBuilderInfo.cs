/*
 * Describes one feature through two interfaces: general info (id, availability and model data) and
 * view info (current and previous view DTOs plus resource lookups). Lookups by path are forwarded
 * to the builder resource together with the loaded-resource list captured at construction. The
 * search logic itself therefore lives in IFeatureBuilderResource.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent
{
    public class FeatureBuilderInfo : IFeatureBuilderGeneralInfo, IFeatureBuilderViewInfo
    {
        /// <summary>
        /// The list passed in is stored, not copied, so later changes to it by its owner show up in
        /// later lookups.
        /// </summary>
        protected readonly List<ResourceReference> LoadedResources;
        protected readonly IFeatureBuilderResource BuilderResource;

        public FeatureBuilderInfo(
            string id,
            bool isAvailable,
            IFeatureModelDto featureModelDto,
            List<ResourceReference> loadedResources,
            IFeatureViewDto currentFeatureViewDto,
            IFeatureViewDto previousFeatureViewDto,
            IFeatureBuilderResource builderResource
        )
        {
            Id = id;
            IsAvailable = isAvailable;
            FeatureModelDto = featureModelDto;
            LoadedResources = loadedResources;
            CurrentFeatureViewDto = currentFeatureViewDto;
            PreviousFeatureViewDto = previousFeatureViewDto;
            BuilderResource = builderResource;
        }

        /// <summary>
        /// Setters are protected so a subclass can update these values after construction.
        /// </summary>
        public string Id { get; protected set; }
        public bool IsAvailable { get; protected set; }
        public IFeatureModelDto FeatureModelDto { get; protected set; }

        public IFeatureViewDto CurrentFeatureViewDto { get; protected set; }

        public IFeatureViewDto PreviousFeatureViewDto { get; protected set; }

        public ResourceReference GetResourceReferenceByPath(string resourcePath)
        {
            return BuilderResource.GetResourceReferenceByPath(LoadedResources, resourcePath);
        }

        public ResourceReference[] GetAllResourceReferencesByPath(string resourcePath)
        {
            return BuilderResource.GetAllResourceReferencesByPath(LoadedResources, resourcePath);
        }
    }
}
