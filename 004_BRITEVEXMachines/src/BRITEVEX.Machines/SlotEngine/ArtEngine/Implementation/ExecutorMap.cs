/*
 * Dictionary from executor name to a factory that takes a configuration object and a list of child
 * executors and returns one executor, bundled with the frame pulse, resource manager and animation
 * repository its executors share.
 */
using System;
using System.Collections.Generic;
using Evtero;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Contract;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation
{
    public class ExecutorMap : Dictionary<string, Func<object, List<IFeatureExecuter>, IFeatureExecuter>>
    {
        public readonly IFramePulse Pulse;
        public readonly ResourceManager ResourceManager;
        public readonly AnimationRepository AnimationRepository;

        public ExecutorMap(IFramePulse pulse, ResourceManager resourceManager, AnimationRepository animationRepository)
        {
            Pulse = pulse;
            ResourceManager = resourceManager;
            AnimationRepository = animationRepository;
        }
    }
}
