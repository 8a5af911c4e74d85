/*
 * Acts on the icon stopped at one reel and line. Build wraps Execute in a function step, and
 * Execute finds the stopped entity only when that step runs and passes it to the subclass's
 * RunAnimation.
 */
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Entities;
using ReelsEngine;
using BRITEVEX.AnimationActions;

namespace BRITEVEX.Machines.Slots.Components.Actions
{
    public abstract class IconAnimationActionBase : BaseAction
    {
        protected readonly ReelEngine _reelEngine;

        private readonly int _reelIndex;
        private readonly int _lineIndex;
        private readonly bool _doActionOnEnd;

        public IconAnimationActionBase(ReelEngine reelEngine, int reelIndex, int lineIndex, bool doActionOnEnd = true)
        {
            _reelEngine = reelEngine;
            _reelIndex = reelIndex;
            _lineIndex = lineIndex;
            // Passed unchanged to FuncIntervalAction when the step is built. It defaults to true.
            _doActionOnEnd = doActionOnEnd;
        }

        protected override AbstractIntervalAction Build()
        {
            return new FuncIntervalAction(Execute, _doActionOnEnd);
        }

        private void Execute()
        {
            var entity = _reelEngine.GetStopedEntity(_reelIndex, _lineIndex);
            // If no stopped entity exists at this reel and line, the step does nothing and the
            // subclass is never called.
            if (entity != null)
                RunAnimation(entity);
        }

        protected abstract void RunAnimation(Entity entity);
    }
}
