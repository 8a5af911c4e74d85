/*
 * Action holding a value of T that changes only when a subclass sets Value. Begin resets it to
 * StartValue and raises ValueChange even if the value is unchanged. The setter raises ValueChange
 * only when Equals reports a difference. Completion comes from the interval base, since Update
 * does nothing.
 */
using System;

namespace Evtero.Actions
{
    public class DiscreteAction<T> : AbstractIntervalAction where T :IEquatable<T>
    {
        public T StartValue { get; set; } 

        public T Value
        {
            get { return value; }
            protected set 
            { 
                // An equal value raises no event.
                if (!this.value.Equals(value))
                {
                    this.value = value;
                    if (ValueChange != null)
                    {
                        ValueChange(this.value);
                    }
                }
            }
        }

        protected T value = default(T);

        public event Action<T> ValueChange;

        public override void Begin()
        {
            base.Begin();
            value = StartValue;
            if (ValueChange != null)
            {
                ValueChange(value);
            }
        }

        /// <summary>
        /// Returns the derived type so further chained calls keep access to DiscreteAction members.
        /// </summary>
        public DiscreteAction<T> WithParameters(float duration, T value)
        {
            WithDuration(duration);
            WithValue(value);
            return this;
        }

        public DiscreteAction<T> WithValue(T start)
        {
            StartValue = start;
            return this;
        }

        protected override void Update(float time, float lastUpdateTime)
        {
            //nothing
        }
    }
}
