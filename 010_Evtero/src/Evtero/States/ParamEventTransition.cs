using System;
using Evtero.Events;

namespace Evtero.States
{
    /// <summary>
    /// Represents a transition, that fires when an event with the specified Param value is raised.
    /// </summary>
    /// <typeparam name="T">Parameter type.</typeparam>
    public class ParamEventTransition<T> : AbstractTransition where T : IEquatable<T>
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        public ParamEventTransition(T param, AbstractState targetState)
        {
            Param = param;
            TargetState = targetState;
        }

        public T Param { get; set; }

        /// <summary>
        /// Test if given event matches transition's condition.
        /// </summary>
        protected override bool EventTest(Event e)
        {
            bool result = false;
            var paramEvent = e as ParamEvent<T>;

            //If event type is valid and Param matches, return true
            if (paramEvent != null)
                result = paramEvent.Param.Equals(Param);

            return result;
        }
    }
}
