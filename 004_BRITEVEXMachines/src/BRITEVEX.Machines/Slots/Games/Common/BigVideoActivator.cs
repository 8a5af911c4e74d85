/*
 * Drives a large video container's state machine from reel animation requests. Start posts an
 * event named after the icon, Stop posts "default", and AnimationDuration reads the length of the
 * matching state's enter action. The state name is built the same way in both places, so each
 * state id in the scene must follow the icon_index_reel_position pattern.
 */
using Evtero;
using Evtero.Events;
using Evtero.Scene;
using Evtero.States;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Common
{
    internal class BigVideoActivator : IReelAnimationActivator
    {
        private readonly SceneObject _videoContainer;

        public ReelEngine Engine { get; set; }
    
        public BigVideoActivator(SceneObject videoContainer)
        {
            _videoContainer = videoContainer;
        }

        public void Start(IReelActivatorParameters parameters)
        {
            var ev = new ParamEvent<FastString>(GetStateName(parameters));
            _videoContainer.StateMachine.PostEvent(ev);
        }

        public void Stop(IReelActivatorParameters parameters)
        {
            _videoContainer.StateMachine.PostEvent(new ParamEvent<FastString>("default"));
        }

        public float AnimationDuration(IReelActivatorParameters parameters)
        {
            // Returns 0 when no state matches or the state has no enter action, so a caller waits
            // for nothing.
            var state = _videoContainer.StateMachine.FindStateById<State>(GetStateName(parameters));
            if (state == null || state.EnterAction == null)
            {
                return 0;
            }
            return state.EnterAction.Duration;
        }

        /// <summary>
        /// For example, icon 3 on reel 1 at position 2 gives "icon_3_1_2".
        /// </summary>
        private string GetStateName(IReelActivatorParameters parameters)
        {
            return string.Format("icon_{0}_{1}_{2}",
                parameters.IconIndex,
                parameters.ReelNumber,
                parameters.IconPosition);
        }
    }
}
