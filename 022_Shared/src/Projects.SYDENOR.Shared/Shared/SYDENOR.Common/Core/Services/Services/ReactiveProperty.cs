/*
 * Holds a value and raises ValueChanged when Set stores a value that differs under object.Equals.
 * HasValue turns true on any Set, even one that changes nothing, but not through the constructor.
 * Notifications pass a reentrancy guard: a change made inside a callback throws only when more
 * than one handler is attached.
 */
using System;
using System.Reflection;

namespace SYDENOR.Common
{
    public class ReactiveProperty<T> : IReadOnlyProperty<T>
    {
        private static readonly bool IsValueType = typeof(T).GetTypeInfo().IsValueType;
        private int _monitor;

        public ReactiveProperty()
        {
        }

        public ReactiveProperty(T initValue)
        {
            // The value is assigned without raising an event and HasValue stays false.
            Value = initValue;
        }

        public event Action<T> ValueChanged;

        private bool _hasValue;

        public bool HasValue { get { return _hasValue; } }

        public T Value { get; protected set; }

        public Type ValueType { get { return typeof(T); } }

        public bool Set(T value)
        {
            _hasValue = true;
            var isSetted = false;
            if (IsValueType)
            {
                // object.Equals handles null on either side, so setting null over null counts as
                // no change.
                isSetted = !Equals(Value, value);
            }
            else
            {
                isSetted = !Equals(Value, value);
            }

            if (isSetted)
            {
                Value = value;
                RaiseChanged();
            }

            return isSetted;
        }

        protected void RaiseChanged()
        {
            CheckReentrancy();
            if (ValueChanged == null) return;
            
            _monitor++;
            ValueChanged(Value);
            _monitor--;
        }

        public void Reset()
        {
            // Drops every subscriber and returns Value to default without notifying; HasValue is
            // left as it was.
            ValueChanged = null;
            Value = default(T);
        }

        public override string ToString()
        {
            // A value type prints directly and a null reference prints NULL, so 5 becomes "[5]".
            var valueString = IsValueType ? Value.ToString() : ReferenceEquals(Value, null) ? "NULL" : Value.ToString();
            return "[" + valueString + "]";
        }

        private void CheckReentrancy()
        {
            if (_monitor > 0)
            {
                if (ValueChanged != null && ValueChanged.GetInvocationList().Length > 1)
                {
                    throw new InvalidOperationException();
                }
            }
        }
    }
}
