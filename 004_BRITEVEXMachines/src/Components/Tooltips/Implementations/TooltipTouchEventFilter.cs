/*
 * Relays the screen location of every touch event it sees to OnClick subscribers, then always
 * returns false from FilterEvent.
 */
using System;
using Evtero;
using Evtero.Events;
using Evtero.Events.Filters;

namespace BRITEVEX.Machines.Slots.Components.Tooltips.Implementations
{
    public class TooltipTouchEventFilter : AbstractEventFilter
    {
        /// <summary>
        /// The empty default handler lets Invoke run safely even when nobody has subscribed.
        /// </summary>
        public event Action<Point> OnClick = delegate {  };

        public override bool FilterEvent(IEventListener listener, Event e)
        {
            if (e is TouchEvent touchEvent)
            {
                OnClick.Invoke(touchEvent.Touch.Location);
            }

            return false;
        }
    }
}
