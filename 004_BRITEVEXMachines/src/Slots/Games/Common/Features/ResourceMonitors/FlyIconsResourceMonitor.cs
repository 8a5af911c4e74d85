/*
 * Adds a pool of particle resource references to the base icon monitor, one per icon position, all
 * created at initialization from a single particle path. When loaded resources are requested, the
 * base list is extended with the particle for each fly-icon position in the model. Any particle
 * that has no instance yet is loaded first. Initialization must come before GetLoadedResources,
 * since the particle list is built there. Dispose releases every particle and detaches loaded
 * instances from their parents.
 */
using System.Collections.Generic;
using Evtero.Ext;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.FlyIcons;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.ResourceMonitors
{
	//extends from SimpleResourceMonitor for preload icons resources and add necessary for loading particles resources
	public class FlyIconsResourceMonitor : SimpleResourceMonitor
	{
		private readonly string _particleResourcePath;
		private readonly int _iconsCount;
		private List<ResourceReference> _particlesResourceReferences;

		public FlyIconsResourceMonitor(string iconsResourcePath, string particleResourcePath, int iconsCount) : base(iconsResourcePath)
		{
			_particleResourcePath = particleResourcePath;
			_iconsCount = iconsCount;
		}

		protected override void OnInitializeBase(IFeatureInitializeContext featureInitializeContext)
		{
			base.OnInitializeBase(featureInitializeContext);
			_particlesResourceReferences = CollectParticlesResourceReferences(featureInitializeContext);
		}

		public override List<ResourceReference> GetLoadedResources(IFeatureModelDto featureModelDto)
		{
			// The list returned is the base's own list, extended in place with the particles.
			List<ResourceReference> resourcesToDispose = base.GetLoadedResources(featureModelDto);
			resourcesToDispose.AddRange(GetParticlesResources(featureModelDto));
			return resourcesToDispose;
		}

		private List<ResourceReference> GetParticlesResources(IFeatureModelDto featureModelDto)
		{
			FlyIconModelDto flyIconsResourceModelDto = (FlyIconModelDto) featureModelDto;
			var result = new List<ResourceReference>();
			foreach (var iconInfo in flyIconsResourceModelDto.FlyIconInfos)
			{
				// Positions index the particle list directly, so each must lie in 0 to
				// _iconsCount-1; with 5 icons, position 5 throws.
				result.Add(PrealoadParticles(iconInfo.Position));
			}
			return result;
		}

		private ResourceReference PrealoadParticles(int iconPosition)
		{
			var particle = _particlesResourceReferences[iconPosition];
			// A particle that already has an instance is returned as is, so repeated requests for
			// one position share a single loaded instance.
			if (particle.Instance == null)
			{
				RunLoadResourceReference(particle);
			}

			return particle;
		}

		private List<ResourceReference> CollectParticlesResourceReferences(IFeatureInitializeContext featureInitializeContext)
		{
			// Every reference points at the same particle path; separate references give each
			// position its own instance.
			var result = new List<ResourceReference>(_iconsCount);
			for (int i = 0; i < _iconsCount; i++)
			{
				result.Add(new ResourceReference(new SceneObjectResourceSource(featureInitializeContext.SceneFactory, _particleResourcePath)));
			}
			return result;

		}

		
		public override void Dispose()
		{
			base.Dispose();
			foreach (var particleObject in _particlesResourceReferences)
			{
				// The instance is read before disposing so it can still be detached from its
				// parent afterwards.
				var particleInstance = particleObject.Instance;
				particleObject.DisposeIfNotNull();
				if(particleInstance != null && particleInstance.Parent != null)
				{
					particleInstance.Parent.RemoveChild(particleInstance);
				}
			}
		}
	}
}
