/*
 * Tells the resource system which jackpot animation resources a feature result needs and how to
 * create them. For loading, it keeps one step per jackpot id and maps each id to its path, so
 * several steps for the same jackpot load it only once. References are created for every
 * configured path, each backed by a scene object source from the initialize context's scene
 * factory.
 */
using Linq.Extras;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new;
using System.Collections.Generic;
using System.Linq;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.JackpotWinAnticipation
{
    public class JackpotWinAnticipationResourceMonitor : FeatureResourceMonitorBase
    {
        private Dictionary<int, string> _resourceInfos;

        public JackpotWinAnticipationResourceMonitor(Dictionary<int, string> resourceInfos)
        {
            _resourceInfos = resourceInfos;
        }

        protected override string[] GetResourcesForLoad(IFeatureModelDto featureModelDto)
        {
            // DistinctBy keeps the first step for each id. For example, steps Hide 3, Show 2, Show
            // 2 give paths for 3 and then 2.
            var distinctAnimations = ((JackpotWinAnticipationDto) featureModelDto).AnticipationAnimations
                                                                   .DistinctBy(i => i.JackpotId)
                                                                   .ToArray();
            string[] result = new string[distinctAnimations.Length];
       
            for (int index = 0; index < distinctAnimations.Length; index++)
            {
                // An id missing from the map throws KeyNotFoundException.
                result[index] = _resourceInfos[distinctAnimations[index].JackpotId];
            }

            return result;
        }

        protected override List<ResourceReference> CollectResourceReferences(IFeatureInitializeContext featureInitializeContext)
        {
            // Requires a MultiEngineFeatureInitializeContext, because the scene factory is taken
            // from it.
            var initializeContext = (MultiEngineFeatureInitializeContext)featureInitializeContext;
            var resultResourceReferences = new List<ResourceReference>(_resourceInfos.Count);

            // One reference is created per configured jackpot, whether or not a given response
            // uses it.
            foreach (var resourceInfo in _resourceInfos)
            {
                var resourceReference = new ResourceReference(new SceneObjectResourceSource(initializeContext.SceneFactory,
                                                                                            resourceInfo.Value));
                resultResourceReferences.Add(resourceReference);
            }
            return resultResourceReferences;
        }
    }
}
