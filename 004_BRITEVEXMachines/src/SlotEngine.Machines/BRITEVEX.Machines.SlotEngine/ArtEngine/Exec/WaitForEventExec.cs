/*
 * Sends a start event on the event bus and holds the sequence until the reply event arrives, then
 * reports completion. The request goes through RequestWithResult with a true payload, and the
 * reply value is ignored. A failed condition completes at once without sending anything.
 */
using System;
using EventBus;
using BRITEVEX.Machines.EventBus;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Exec
{
    public class WaitForEventExec : BaseExec
    {
        private readonly string _condition;
        private readonly string _topicName;
        private readonly string _startEvent;
        private readonly string _waitEvent;
        private readonly IEventBusService _eventBus;
        
        public WaitForEventExec(
            string condition,
            string topicName,
            string startEvent,
            string waitEvent,
            IEventBusService eventBus
        
            ) : base(null)
        {
            _condition = condition;
            _topicName = topicName;
            _startEvent = startEvent;
            _waitEvent = waitEvent;
            _eventBus = eventBus;
        }
        
        /// <summary>
        /// Because Exec is async void, it returns to its caller at the first await. Completion is
        /// reported only through context.Ended once the reply arrives.
        /// </summary>
        public override async void Exec(AnimationContext context)
        {

            if (!_condition.GetCondition(context.Message))
            {
                context.Ended();
                return;
            }

            base.Exec(context);
            

            await _eventBus.RequestWithResult<bool,bool>(_topicName, _startEvent, _waitEvent, true);

            context.Ended();
            
        }
    }
}
