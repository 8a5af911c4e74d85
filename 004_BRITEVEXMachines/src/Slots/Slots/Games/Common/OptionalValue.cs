/*
 * A value holder that records whether it was ever assigned. The default instance has no value, and
 * reading Value then throws. The constructor or the setter stores a value and marks it present,
 * and nothing clears it again.
 */
using System;

namespace BRITEVEX.Machines.Slots.Games.Common
{
    public struct OptionalValue<T>
    {
        private T _value;
        public bool HasValue { get; private set; }

        public OptionalValue(T value)
        {
            _value = value;
            HasValue = true;
        }

        public T Value
        {
            get
            {
                if (!HasValue)
                {
                    throw new InvalidOperationException();
                }
                return _value;
            }
            set
            {
                _value = value;
                HasValue = true;
            }
        }
    }
}
