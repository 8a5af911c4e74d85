/*
 * Zero-duration action that fires one event when it begins. The event is either bubbled or
 * dispatched through the slot event dispatcher, depending on the flag set at construction.
 */
using Core.Controllers.Infra.Events;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.AnimationActions
{
    public class DispatchEventAction : AbstractIntervalAction
    {
        private readonly ISlotEventDispatcher _dispatcher;
        private readonly IEvent _event;
        private readonly bool _bubble;

        public DispatchEventAction(ISlotEventDispatcher dispatcher, IEvent e, bool bubble = false)
        {
            _dispatcher = dispatcher;
            _event = e;
            _bubble = bubble;
            // The action takes no time of its own: the event is sent in Begin, and Update does
            // nothing.
            Duration = 0;
        }

        public override void Begin()
        {
            base.Begin();
            if (_bubble)
                _dispatcher.Bubble(_event);
            else
                _dispatcher.Dispatch(_event);
        }

        protected override void Update(float elapsedtime, float lastupdatetime)
        {
        }
    }
}
