/*
 * Drives wild animations by posting named events to the state machine of the wild scene object for
 * each reel. Start posts a default event and then the requested animation's state name. Stop posts
 * the stop-state name. AnimationDuration looks up the named state and reports its enter action's
 * duration. The special number in CycleAnimation maps to the cycle state; any other number goes
 * through the name convention. Reel numbers at or above the wild count are ignored, and the
 * duration is then 0.
 */
using System;
using System.Collections.Generic;
using Evtero;
using Evtero.Events;
using Evtero.Scene;
using Evtero.States;

namespace ReelsEngine
{
    public class WildActivator: IReelAnimationActivator
    {
        public ReelEngine Engine { get; set; }
        private IList<SceneObject> _wilds;
        private readonly IReelAnimationNameConvention _nameConvention;

        /// <summary>
        /// Sentinel animation number that selects the state named cycle instead of a name from the
        /// convention.
        /// </summary>
        public static int CycleAnimation = int.MaxValue;
        
        public void Start(IReelActivatorParameters parameters)
        {
            if (parameters.ReelNumber < _wilds.Count)
            {
                // The default event is posted before the animation event, so both reach the state
                // machine in that order on each Start.
                _wilds[parameters.ReelNumber].StateMachine.PostEvent(new ParamEvent<FastString>("default"));
                var animName = parameters.AnimationNumber == CycleAnimation
                                   ? FastString.Make("cycle")
                                       : _nameConvention.GetStartStateName(parameters.AnimationNumber);
                 _wilds[parameters.ReelNumber].StateMachine.PostEvent(new ParamEvent<FastString>(animName));
             }

        }

        public void Stop(IReelActivatorParameters parameters)
        {
            if (parameters.ReelNumber < _wilds.Count)
            {
                _wilds[parameters.ReelNumber].StateMachine.PostEvent(
                    new ParamEvent<FastString>(_nameConvention.GetStopStateName()));
            }
        }

        public float AnimationDuration(IReelActivatorParameters parameters)
        {
            var animName = parameters.AnimationNumber == CycleAnimation
                                  ? FastString.Make("cycle")
                                      : _nameConvention.GetStartStateName(parameters.AnimationNumber);
            if (parameters.ReelNumber < _wilds.Count)
            {
                // Finds the state named exactly as Start would post it; a state without an enter
                // action yields a duration of 0.
                var state = _wilds[parameters.ReelNumber].StateMachine.FindStateById<State>(animName);
                var enterAction = state.EnterAction;
                return enterAction != null
                               ? enterAction.Duration
                                   : 0f;
            }
            return 0f;
        }
    }
}
