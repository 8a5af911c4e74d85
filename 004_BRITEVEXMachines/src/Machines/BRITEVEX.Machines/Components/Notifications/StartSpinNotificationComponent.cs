/*
 * Publishes a "SpinStarted" activity message on the event bus each time the machine aggregator
 * raises its Spin event, from start until stop.
 */
using Core.Events;
using EventBus;
using EventBus.Extensions;

namespace BRITEVEX.Machines.Slots.Components
{
    public class StartSpinNotificationComponent : SlotComponentBase
    {
        private readonly MachinesEventAggregator _machinesEventAggregator;
        private readonly IEventBusPublisher _eventBusPublisher;

        public StartSpinNotificationComponent(MachinesEventAggregator machinesEventAggregator, IEventBusPublisher eventBusPublisher)
        {
            _machinesEventAggregator = machinesEventAggregator;
            _eventBusPublisher = eventBusPublisher;
        }

        protected override void OnStart()
        {
            base.OnStart();
            // The subscription is bound to StopToken, so no message is published after the
            // component stops.
            _machinesEventAggregator.Spin.SubscribeWithCancellation(OnSpinStarted, StopToken);
        }

        private void OnSpinStarted()
        {
            _eventBusPublisher.PublishSimple("SM.Machines:MachinesActivity", "SpinStarted");
        }
    }
}
