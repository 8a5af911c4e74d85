/*
 * Each time it runs, this statement publishes a fixed event-bus notification with its argument as
 * the payload, then logs the topic and event. The publisher, topic and notification are fixed at
 * construction and checked for null there.
 */
using EventBus;

using Seahawk.SDK;
using Seahawk.SDK.CodeContracts;
using BRITEVEX.Shared.Dev.Infrastructure.CodeContracts;
using Seahawk.SDK.Statements.Contracts;
using BRITEVEX.Shared.Dev.Infrastructure.Common;

using XLog;

namespace BRITEVEX.Machines.EventBus.SlotSyncPoints
{
	public class TriggerSlotSyncNotificationStatement<TArgType> : ISingleArgStatement<TArgType>
	{
		private static readonly Logger _log = LogManager.Default.GetLogger("TriggerSlotSyncNotificationStatement");

		private readonly IEventBusPublisher _eventBusPublisher;
		private readonly string _topic;
		private readonly string _notification;

		public TriggerSlotSyncNotificationStatement(IEventBusPublisher eventBusPublisher, string topic, string notification)
		{
			CodeContract.NotNull(eventBusPublisher, nameof(eventBusPublisher));
			CodeContract.NotNull(topic, nameof(topic));
			CodeContract.NotNull(notification, nameof(notification));

			_eventBusPublisher = eventBusPublisher;
			_topic = topic;
			_notification = notification;
		}

		public void Execute(TArgType args)
		{
			// The argument is published unchanged, and the log line is written only after Publish
			// returns, so a publish that throws logs nothing.
			_eventBusPublisher.Publish(_topic, _notification, args);
			_log.Info($"Publish Sync notification topic: {_topic}, event: {_notification}");
		}
	}
}
