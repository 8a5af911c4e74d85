/*
 * Loads super-stack scene resources. Initialization makes one reference per configured icon id by
 * formatting the id into the path pattern. Each load request asks only for the single path carried
 * by the SuperStackFeatureModelDto. For example, ids [3, 7] with the pattern "Stacks/Icon{0}" give
 * references to "Stacks/Icon3" and "Stacks/Icon7".
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.SuperStack;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.ResourceMonitors.SuperStack
{
	public class SuperStackFeatureResourceMonitor : FeatureResourceMonitorBase
	{
		private readonly int[] _superStackIconIds;
		private readonly string _superStackPathPattern;

		public SuperStackFeatureResourceMonitor(int[] superStackIconIds, string superStackPathPattern)
		{
			_superStackIconIds = superStackIconIds;
			_superStackPathPattern = superStackPathPattern;
		}

		protected override string[] GetResourcesForLoad(IFeatureModelDto featureModelDto)
		{
			// The model must be a SuperStackFeatureModelDto; any other type throws
			// InvalidCastException.
			SuperStackFeatureModelDto superStackFeatureResourceModelDto = (SuperStackFeatureModelDto) featureModelDto;
			return new [] {superStackFeatureResourceModelDto.ResourcePath};
		}

		protected override List<ResourceReference> CollectResourceReferences(IFeatureInitializeContext featureInitializeContext)
		{
			var resourceReferences = new List<ResourceReference>(_superStackIconIds.Length);
			for (int i = 0; i < _superStackIconIds.Length; i++)
			{
				resourceReferences.Add(new ResourceReference(new SceneObjectResourceSource(featureInitializeContext.SceneFactory, string.Format(_superStackPathPattern, _superStackIconIds[i]))));
			}
			return resourceReferences;
		}

	}
}
