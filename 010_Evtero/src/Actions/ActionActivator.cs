/*
 * Drives one action from a frame pulse. Start begins the action and subscribes a weak handler to
 * FramePulsate. Each pulse steps the action unless paused, and when the action reports done the
 * activator unsubscribes and raises Ended. The first pulse after Start steps with zero, so time
 * that passed before Start is not counted.
 */
using System;

namespace Evtero.Actions
{
    public class ActionActivator
    {
        private readonly IFramePulse _pulse;
        private AbstractAction _action;
        private bool _started;
        private		bool					_firstUpdate;

		/// <summary>
		/// Built from the pulse, this activator, a call into OnUpdate and a lambda that removes the
		/// handler from FramePulsate.
		/// </summary>
		private WeakEventHandler<IFramePulse, ActionActivator, float> _eventHandler;

        public ActionActivator(IFramePulse pulse) : this(pulse, null)
        {            
        }

        public ActionActivator(IFramePulse pulse, AbstractAction action)
		{
            _pulse = pulse;
			_action = action;
		}

        public event System.Action Ended;

		public AbstractAction Action
		{
            get { return _action; }
			set
			{
                // Unsubscribes from the pulse before swapping; the old action is not ended.
                Stop();
				_action = value;
			}
		}

        public void Start()
        {
            if (!_started && _action != null)
            {
                _action.Begin();
				_eventHandler = WeakEventHandler.Make<IFramePulse, ActionActivator, float>(_pulse, this, 
                    (t, n) => t.OnUpdate(n), 
                    (s, e) => s.FramePulsate -= e);
                _pulse.FramePulsate += _eventHandler;
                _firstUpdate = true;
                _started = true;
            }
        }

        public bool Started
        {
            get { return _started; }
        }

        public bool Pause
        {
            get;
            set;
        }

        public void Stop()
        {
            if (_started)
            {
                _pulse.FramePulsate -= _eventHandler;
                _started = false;
            }
        }

        /// <summary>
        /// Needs a non-null action. It ends the action, which raises its Done if it was still
        /// running, then unsubscribes and raises Ended even if Start was never called.
        /// </summary>
        public void End()
        {
            _action.End();
            Stop();
            OnEnded();
        }

        private void OnEnded()
        {
            var ended = Ended;
            if (ended != null)
                ended();
        }

        protected void OnUpdate(float elapsedMilliseconds)
        {
			// Pause keeps the subscription but skips stepping, so paused time is not added to the
			// action.
			if (_started && !Pause)
			{
				float deltaTime = 0.0f;
				// The first pulse after Start passes a zero delta.
				if (_firstUpdate)
				{
					_firstUpdate = false;
				}
				else
				{
					deltaTime = elapsedMilliseconds;
				}
				_action.Step(deltaTime);
				if (_action.IsDone)
				{
					Stop();
					OnEnded();
				}
			}
        }
       
    }
}
