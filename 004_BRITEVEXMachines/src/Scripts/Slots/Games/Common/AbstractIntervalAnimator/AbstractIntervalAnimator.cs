/*
 * Runs one interval action at a time on a frame pulse and reports when it finishes. StartAnimation
 * creates an ActionActivator, subscribes OnActionDone to the action's Done event and starts it.
 * Natural completion goes through OnActionDone, which tears the activator down and then raises
 * AnimationDoneEvent. StopAnimation ends the action and tears down directly; it does not itself
 * raise the event.
 */
using System;
using Evtero.Actions;
using Evtero.Actions.Interval;

namespace BRITEVEX.Machines.Slots.Games.Common.AbstractIntervalAnimator
{
	public class AbstractIntervalAnimator
	{
        private ActionActivator _actionActivator;
        private bool _isAnimating;

        /// <summary>
        /// Starts as an empty delegate so OnActionDone can invoke it without a null check.
        /// </summary>
        public event Action AnimationDoneEvent = () => { };

		public void StartAnimation(Evtero.IFramePulse framePulse, AbstractIntervalAction action)
	    {
            // A non-null activator means an animation is still running, so a second start before
            // teardown is silently ignored.
            if (_actionActivator == null)
            {
                _actionActivator = new ActionActivator(framePulse, action);
                _actionActivator.Action.Done += OnActionDone;
                _actionActivator.Start();
                _isAnimating = true;
            }
	    }

        public void StopAnimation()
        {
            if (_isAnimating && _actionActivator != null)
            {
                _actionActivator.Action.End();
                AnimationDone();
            }
        }

        private void OnActionDone()
        {
            AnimationDone();
            AnimationDoneEvent();
        }

        private void AnimationDone()
        {
            _isAnimating = false;
            
            // The null guard makes teardown repeatable. A second call finds _actionActivator null
            // and does nothing.
            if (_actionActivator?.Action != null)
            {
                _actionActivator.Action.Done -= OnActionDone;
                _actionActivator.Stop();
                _actionActivator = null;
            }
            
        }
    }
}
