/*
 * Publishes a fixed string message on the event bus under a configured topic and event name, then
 * reports completion at once without waiting for any reply. The step is skipped if the context's
 * cancellation flag is set or the condition fails for the message, and completion is still
 * reported. base.Exec only runs when the publish goes ahead.
 */
using EventBus;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Exec
{
    public class SendStringEventExec : BaseExec
    {
        private readonly string _topic;
        private readonly string _eventName;
        private readonly string _message;
        private readonly string _condition;
        private readonly IEventBusService _eventBus;
        
        public SendStringEventExec(string topic,
            string eventName,
            string message,
            string condition,
            IEventBusService eventBus) : base(null)
        {
            _condition = condition;
            _topic = topic;
            _eventName = eventName;
            _message = message;
            _eventBus = eventBus;
        }
        
        public override void Exec(AnimationContext context)
        {
            if (context.CancellationContext.IsCancelled ||
                !_condition.GetCondition(context.Message))
            {
                context.Ended();
                return;
            }

            base.Exec(context);
            
            // Topic, event name and message are sent verbatim. They are not passed through
            // ModifyName against the message.
            _eventBus.Publish(_topic, _eventName, _message);
            context.Ended();
        }
    }
}
