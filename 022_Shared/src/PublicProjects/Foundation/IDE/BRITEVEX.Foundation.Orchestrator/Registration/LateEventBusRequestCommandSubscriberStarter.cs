/*
 * Subscribes each late request-command subscriber in Start and disposes each one in Dispose.
 * Unlike EventBusRequestCommandSubscriberStarter, it implements only IDisposable and not
 * IModuleStartable. Start is therefore not reached through that interface and has to be called
 * directly by whatever holds this object.
 */
using System;
using System.Collections.Generic;
using BRITEVEX.EventBusExtensions.RequestCommands;

namespace BRITEVEX.Orchestrator.Registration
{
    public class LateEventBusRequestCommandSubscriberStarter : IDisposable
    {
        private readonly IEnumerable<ILateEventBusRequestCommandSubscriber> _eventBusRequestSubscribers;

        public LateEventBusRequestCommandSubscriberStarter(
            IEnumerable<ILateEventBusRequestCommandSubscriber> eventBusRequestSubscribers)
        {
            _eventBusRequestSubscribers = eventBusRequestSubscribers;
        }

        public void Start()
        {
            foreach (var eventBusRequestSubscriber in _eventBusRequestSubscribers)
            {
                eventBusRequestSubscriber.Subscribe();
            }
        }

        public void Dispose()
        {
            foreach (var eventBusRequestSubscriber in _eventBusRequestSubscribers)
            {
                eventBusRequestSubscriber.Dispose();
            }
        }
    }
}
