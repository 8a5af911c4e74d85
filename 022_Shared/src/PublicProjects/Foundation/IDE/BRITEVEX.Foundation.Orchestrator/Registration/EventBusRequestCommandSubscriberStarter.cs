/*
 * Subscribes every injected request-command subscriber when the module starts and disposes each of
 * them when the module is disposed. Start and Dispose walk the same sequence, and nothing records
 * whether Start ran, so Dispose also reaches subscribers that never subscribed.
 */
using System.Collections.Generic;
using BRITEVEX.EventBusExtensions.RequestCommands;

namespace BRITEVEX.Orchestrator.Registration
{
	public class EventBusRequestCommandSubscriberStarter : IModuleStartable
	{
		private readonly IEnumerable<IEventBusRequestCommandSubscriber> _eventBusRequestSubscribers;

		public EventBusRequestCommandSubscriberStarter(IEnumerable<IEventBusRequestCommandSubscriber> eventBusRequestSubscribers)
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
