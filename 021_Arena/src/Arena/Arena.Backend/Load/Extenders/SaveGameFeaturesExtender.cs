/*
 * Adds a load-graph node that, once GameFeatures is available, stores the features in the game
 * session, announces them on the event bus and logs them to analytics. The public Identifier names
 * this node through Identity, so it can be referred to by that id.
 */
using BRITEVEX.Analytics.EventStreaming.Events;

using System.Linq;
using Linq.Extras;
using BRITEVEX.Analytics;
using BRITEVEX.Contracts.Segments;
using BRITEVEX.Shared.Common.Model;

using SYDENOR.Common.Utils.TasksGraph;
using EventBus;
using BRITEVEX.Shared.API.Model.Lobby;

namespace BRITEVEX.Arena.Load.Extenders
{
    /// <summary>
    /// Компонент сохранения доступных фич
    /// </summary>
    public class SaveGameFeaturesExtender
        : IGraphBuilderExtender
    {
        public const string Identifier = "SaveGameFeaturesExtender";

        private readonly GameSession _gameSession;
        private readonly RenvatraAnalytics _analytics;
        private readonly IEventBusPublisher _eventBusPublisher;
        
        public SaveGameFeaturesExtender(GameSession gameSession, RenvatraAnalytics analytics, IEventBusPublisher eventBusPublisher)
        {
            _gameSession = gameSession;
            _analytics = analytics;
            _eventBusPublisher = eventBusPublisher;
        }

        public void Register(TasksGraphBuilder graphBuilder)
        {
            graphBuilder.Node("Save Game Feature")
                .Identity(Identifier)
                .DependsOn<GameFeatures>()
                .Result((GameFeatures features) =>
                {
                    // The session is updated before FeaturesReady is published, so handlers that
                    // read GameSession see the new set.
                    _gameSession.SetGameFeatures(features);
                    _eventBusPublisher.Publish("General", "FeaturesReady", features);
                    LogAvailableFeatures(features);
                });
        }

        private void LogAvailableFeatures(GameFeatures features)
        {
            // Features are sent as their integer values joined by commas and tagged with the
            // "loading" funnel; for example, features 3 and 10 give "3,10".
            _analytics.LogEvent(
                _analytics.CreateEventBuilder(ES.GetAvailableFeaturesLoginEvent(string.Join(",", features.Select(f => (int)f).ToArray(features.Count))))
                    .ApplyFunnel("loading")
                    .Build());
        }
    }
}
