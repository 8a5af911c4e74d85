/*
 * Adds a duration to actions. An action finishes once its elapsed time reaches the duration, and
 * the reciprocal is cached for subclasses to scale elapsed time.
 */
namespace Evtero.Actions
{
    public abstract class AbstractIntervalAction : AbstractAction
    {
        internal float _duration;
        protected float InverseDiration;

        public float Duration
        {
            get { return _duration; }
            set 
            { 
                _duration = value;
                // A zero or negative duration stores an inverse of 0 rather than dividing.
                if (_duration > 0)
                {
                    InverseDiration = 1 / _duration;
                }
                else
                {
                    InverseDiration = 0;
                }
            }
        }   

        public int DurationInMilliseconds
        {
            // Reads the float duration truncated to an int.
            get { return (int)_duration; }
            set { Duration = value; }
        }

        protected override bool Finished()
        {
            // A negative duration makes this check false, so only an explicit End completes the
            // action.
            return _duration >= 0 && Elapsed >= _duration;
        }

        public AbstractIntervalAction WithDuration(float duration)
        {
            Duration = duration;
            return this;
        }


    }
}
