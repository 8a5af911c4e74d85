/*
 * Plays a wild animation on single reels by posting events to each reel scene object's state
 * machine. The wild's row on a reel, set beforehand with SetWildIconPositions and indexed by reel
 * number, picks the event: 0 gives item_wild0, 1 gives item_wild1, 2 gives item_wild2, and
 * anything else gives default. Stop returns the reel to default. AnimationDuration reports the
 * enter action duration of the state that Start would pick. A reel number past the reel array or
 * pointing at a null slot is ignored.
 */
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Common
{
    public class ExternalWildActivator : IReelAnimationActivator
    {
        private const string Default = "default";
        private const string TopState = "item_wild0";
        private const string CenterState = "item_wild1";
        private const string BottomState = "item_wild2";

        private readonly SceneObject[] _reels;
        private int[] _wildIconPositions;

        public ExternalWildActivator(SceneObject[] reels)
        {
            _reels = reels;
        }

        public ReelEngine Engine { get; set; }

        public virtual void Start(IReelActivatorParameters parameters)
        {
            // Same guard as in Stop and AnimationDuration: a reel without a scene object does
            // nothing.
            if (parameters.ReelNumber >= _reels.Length || _reels[parameters.ReelNumber] == null)
            {
                return;
            }

            // For example, positions {3, 1} make reel 1 post item_wild1 and reel 0 post default.
            var pos = _wildIconPositions[parameters.ReelNumber];
            var reel = _reels[parameters.ReelNumber];
            reel.PostStateMachineEvent(GetReelState(pos));
        }

        public virtual void Stop(IReelActivatorParameters parameters)
        {
            if (parameters.ReelNumber >= _reels.Length || _reels[parameters.ReelNumber] == null)
            {
                return;
            }

            _reels[parameters.ReelNumber].PostStateMachineEvent(Default);
        }

        public virtual float AnimationDuration(IReelActivatorParameters parameters)
        {
            if (parameters.ReelNumber >= _reels.Length || _reels[parameters.ReelNumber] == null)
            {
                return 0.0f;
            }

            var pos = _wildIconPositions[parameters.ReelNumber];
            var reel = _reels[parameters.ReelNumber];
            var state = GetReelState(pos);

            var s = reel.StateMachine.FindStateById(state);
            // A state that is missing, or has no enter action, counts as zero duration.
            if (s == null || s.EnterAction == null)
            {
                return 0.0f;
            }

            return s.EnterAction.Duration;
        }

        public void SetWildIconPositions(int[] wildPositions)
        {
            _wildIconPositions = wildPositions;
        }

        public virtual string GetReelState(int id)
        {
            switch (id)
            {
                case 0:
                    return TopState;
                case 1:
                    return CenterState;
                case 2:
                    return BottomState;
                default:
                    return Default;
            }
        }
    }
}
