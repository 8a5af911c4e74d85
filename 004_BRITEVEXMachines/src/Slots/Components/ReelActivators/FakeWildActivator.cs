/*
 * Reel animation activator whose start, stop and deinitialize do nothing and whose animation
 * duration is zero, so it runs no animation and adds no delay.
 */
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components
{
    class FakeWildActivator : IReelAnimationActivator
    {
        public ReelEngine Engine { get; set; }

        public void Deinitialize()
        {

        }

        public void Start(IReelActivatorParameters parameters)
        {

        }

        public void Stop(IReelActivatorParameters parameters)
        {

        }

        public float AnimationDuration(IReelActivatorParameters parameters)
        {
            return 0;
        }
    }
}
