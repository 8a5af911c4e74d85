/*
 * Wraps a long amount in a mutable object whose arithmetic changes it in place.
 */
using System;

namespace BRITEVEX.PersonalJackpots.API
{
    public class PersonalJackpotsType
    {
        private long _value;

        /// <summary>
        /// Convert.ToInt64 turns null into 0, parses numeric strings and rounds floating values, so
        /// a bad string throws here.
        /// </summary>
        public PersonalJackpotsType(object value)
        {
            _value = Convert.ToInt64(value);
        }

        public long Value => _value;

        /// <summary>
        /// Each operation changes this instance and returns it for chaining. Example:
        /// new(10).Add(new(5)).Multiply(new(2)) leaves 30.
        /// </summary>
        public PersonalJackpotsType Add(PersonalJackpotsType value)
        {
            _value += value.Value;
            return this;
        }

        public PersonalJackpotsType Subtract(PersonalJackpotsType value)
        {
            _value -= value.Value;
            return this;
        }

        public PersonalJackpotsType Divide(PersonalJackpotsType value)
        {
            // Integer division truncates, so 7 divided by 2 gives 3. A zero divisor throws
            // DivideByZeroException.
            _value /= value.Value;
            return this;
        }

        public PersonalJackpotsType Multiply(PersonalJackpotsType value)
        {
            _value *= value.Value;
            return this;
        }
    }
}
