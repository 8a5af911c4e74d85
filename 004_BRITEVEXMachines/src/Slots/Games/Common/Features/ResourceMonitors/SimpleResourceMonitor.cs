/*
 * Monitors a fixed list of scene resource paths. The same paths are requested for load whatever
 * the model holds, and initialization makes one resource reference per path, in the same order.
 */
using System;
using System.Collections.Generic;
using Evtero.Ext;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.ResourceMonitors
{
	public class SimpleResourceMonitor : FeatureResourceMonitorBase
	{
		private readonly string[] _resources;

		public SimpleResourceMonitor(params string[] resourcePathes)
		{
			// A null or empty path list is rejected at construction, so the later steps have at
			// least one path.
			if (resourcePathes.IsNullOrEmpty())
			{
				throw new ArgumentException("Parameter 'resourcePathes' can't be null or empty.");
			}
			_resources = resourcePathes;
		}

		protected override string[] GetResourcesForLoad(IFeatureModelDto featureModelDto)
		{
			// The model is ignored, and the stored array itself is returned rather than a copy.
			return _resources;
		}

		protected override List<ResourceReference> CollectResourceReferences(IFeatureInitializeContext featureInitializeContext)
		{
			var resourceReferences = new List<ResourceReference>(_resources.Length);
			for (int i = 0; i < _resources.Length; i++)
			{
				resourceReferences.Add(new ResourceReference(new SceneObjectResourceSource(featureInitializeContext.SceneFactory, _resources[i])));
			}
			return resourceReferences;
		}
	}
}
