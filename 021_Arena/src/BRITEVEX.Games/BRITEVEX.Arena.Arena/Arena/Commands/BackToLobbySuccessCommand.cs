/*
 * Reports a successful return to the lobby twice: a BACK_TO_LOBBY analytics event, then a
 * BackToLobbySuccess message on the BRITEVEX.Arena event bus topic.
 */
using EventBus;
using EventBus.Extensions;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.EventStreaming.Events;

namespace BRITEVEX.Arena.Arena.Arena.Commands
{
    public class BackToLobbySuccessCommand
    {
        private readonly RenvatraAnalytics _analytics;
        private readonly IEventBusPublisher _eventBusPublisher;

        public BackToLobbySuccessCommand(RenvatraAnalytics analytics, IEventBusPublisher eventBusPublisher)
        {
            _analytics = analytics;
            _eventBusPublisher = eventBusPublisher;
        }

        /// <summary>
        /// Both steps run synchronously in this order, and nothing is returned or checked.
        /// </summary>
        public void Execute()
        {
            _analytics.LogEvent(ES.Event("BACK_TO_LOBBY"));
            _eventBusPublisher.PublishSimple("BRITEVEX.Arena", "BackToLobbySuccess");
        }
    }
}
