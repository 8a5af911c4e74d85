using Evtero.Entities;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components.Actions
{
    public class StopIconAnimationAction : IconAnimationActionBase
    {
        private readonly string _animationName;

        public StopIconAnimationAction(ReelEngine reelEngine, int reelIndex, int lineIndex, string animationName = "", bool doActionOnEnd = true)
            : base(reelEngine, reelIndex, lineIndex, doActionOnEnd)
        {
            _animationName = animationName;
        }

        protected override void RunAnimation(Entity entity)
        {
            _reelEngine.StopAnimation(entity, _animationName);
        }
    }
}
