/*
 * Disposable feature contract: set up with frame pulse, resource and animation managers; executed
 * with an animation context.
 */
using Evtero;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation;
using System;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Contract
{
    public interface IFeatureExecuter : IDisposable
    {
        void Exec(AnimationContext context);
        void Init(IFramePulse pulse, ResourceManager resourceManager, AnimationManager animateManager, AnimationRepository animateRepository);
    }
}
