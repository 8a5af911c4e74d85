/*
 * Returns true for a ParamEvent<string> whose parameter equals the given name, raising OnEvent
 * each time; any other event returns false.
 */
using System;
using Evtero.Events;
using Evtero.Events.Filters;

namespace SYDENOR.Common
{
    public class EventFilterByEventName : AbstractEventFilter
    {
        public event Action OnEvent = () => { };

        private readonly string _eventName;

        public EventFilterByEventName(string eventName, Action eventHandler = null)
        {
            _eventName = eventName;
            // Adding a null handler leaves OnEvent unchanged.
            OnEvent += eventHandler;
        }

        public override bool FilterEvent(IEventListener listener, Event e)
        {
            if (e is ParamEvent<string> && ((ParamEvent<string>)e).Param == _eventName)
            {
                OnEvent();
                return true;
            }

            return false;
        }
    }
}
