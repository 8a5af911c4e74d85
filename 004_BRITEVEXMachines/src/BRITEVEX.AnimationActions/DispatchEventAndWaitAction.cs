/*
 * Sends an event with a given id whose payload pairs the caller's data with a WaitAction, or with
 * null when waiting is off. The action then stays unfinished until a receiver makes that
 * WaitAction report Skip. The event goes out on the first Update. If the action is ended before
 * any update and doOnEnd is set, it goes out in End instead.
 */
using ReelsEngine.BaseGame;
using BRITEVEX.SlotEventDispatcher;
using BRITEVEX.SlotEventDispatcher.EventData;

namespace BRITEVEX.AnimationActions
{
    public class DispatchEventAndWaitAction : AbstractIntervalAction
    {
        private readonly string _eventId;
        private readonly ISlotEventDispatcher _dispatcher;
        private readonly object _data;
        private readonly bool _shouldWait;
        private readonly bool _doOnEnd;
        private WaitAction _waitAction;
        private bool _dispatched;

        public DispatchEventAndWaitAction(string eventId, ISlotEventDispatcher slotEventDispatcher, object data = null,
            bool shouldWait = true, bool doOnEnd = false)
        {
            _eventId = eventId;
            _dispatcher = slotEventDispatcher;
            _data = data;
            _shouldWait = shouldWait;
            _doOnEnd = doOnEnd;
            // Duration -1: completion is decided by Finished below, not by elapsed time.
            Duration = -1;
        }

        public override void Begin()
        {
            base.Begin();
            _dispatched = false;
            // A new WaitAction is made on every Begin, so a rerun never sees Skip left over from
            // an earlier run.
            _waitAction = _shouldWait ? new WaitAction() : null;
        }

        public override void End()
        {
            // Without doOnEnd, an action ended before its first Update never sends the event.
            if (!_dispatched && _doOnEnd)
                Dispatch();
            base.End();
        }

        protected override void Update(float elapsedtime, float lastupdatetime)
        {
            if (!_dispatched)
                Dispatch();
        }

        protected override bool Finished()
        {
            // With waiting off, the action finishes as soon as the event has been sent.
            return _dispatched && (_waitAction == null || _waitAction.Skip);
        }

        private void Dispatch()
        {
            _dispatched = true;
            _dispatcher.Dispatch(new SimpleEventWithId(_eventId, new WaitActionAndData(_data, _waitAction)));
        }
    }
}
