/*
 * Reel animation activator that drives one glow object. Start posts "show" to its state machine,
 * Stop posts "default", and the duration is that of the "show" state's enter action; the reel
 * parameters are ignored.
 */
using Evtero.Scene;
using ReelsEngine;
using Evtero;
using Evtero.Actions;
using Evtero.Ext;

namespace BRITEVEX.Machines.Slots.Games.Game290
{
    internal class WildPixiesStartWildActivator : IReelAnimationActivator
    {
        private readonly SceneObject _glow;

        public WildPixiesStartWildActivator(SceneObject glow)
        {
            _glow = glow;
        }

        public ReelEngine Engine { get; set; }

        public void Start(IReelActivatorParameters parameters) => _glow.PostStateMachineEvent("show");

        public void Stop(IReelActivatorParameters parameters) => _glow.PostStateMachineEvent("default");

        public float AnimationDuration(IReelActivatorParameters parameters)
        {
            var state = _glow.StateMachine.FindStateById("show");
            // Returns 0 when there is no "show" state or it has no enter action.
            return state?.EnterAction != null ? state.EnterAction.Duration : 0;
        }
    }
}
