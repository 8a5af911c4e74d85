/*
 * Holds an event bus topic and two event names, opened and closed, as strings.
 */
namespace BRITEVEX.SlotoStore.Core.EventBus
{
	public static class SlotoStoreEventBus
	{
		public const string Topic = "SlotoStoreEventBus.Topic";
		public const string OpenedEvent = "SlotoStoreEventBus.OpenedEvent";
		public const string ClosedEvent = "SlotoStoreEventBus.ClosedEvent";
    }
}
