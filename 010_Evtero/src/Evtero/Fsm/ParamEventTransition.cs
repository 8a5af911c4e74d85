/*
 * Transition fired by a parameter event whose parameter equals EventId.
 */
using Evtero.Events;

namespace Evtero.Fsm
{
    public class ParamEventTransition : AbstractTransition
    {
        public ParamEventTransition(AbstractState targetState, FastString eventId) : base(targetState)
        {
            EventId = eventId;
        }

        public FastString EventId { get; private set; }

        protected internal override bool EventTest(Event e)
        {
            // Both FastString and string parameters can match. The string form is compared with
            // EventId.ToString(), and any other event type returns false.
            var fast = e as ParamEvent<FastString>;
            if (fast != null)
                return fast.Param == EventId;
            var text = e as ParamEvent<string>;
            return text != null && text.Param == EventId.ToString();
        }
    }
}
