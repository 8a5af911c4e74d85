/*
 * Event wrapper carrying one KeyEvent, set at construction and read-only.
 */
using Core.Controllers.Infra.Events;
using Evtero.Events;

namespace SYDENOR.Common.Events
{
    public class KeyDownEvent : IEvent
    {
        public KeyEvent KeyEvent { get; }

        public KeyDownEvent(KeyEvent keyEvent)
        {
            KeyEvent = keyEvent;
        }
    }
}
