using System;
using Evtero.Events;

namespace Evtero.Fsm
{
    public class EventTransition : AbstractTransition
    {
        private readonly Func<Event, bool> _test;

        public EventTransition(AbstractState targetState, Func<Event, bool> test) : base(targetState)
        {
            _test = test;
        }

        protected internal override bool EventTest(Event e)
        {
            return _test(e);
        }
    }
}
