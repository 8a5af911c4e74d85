/*
 * Handles an in-app message action that arrives through the event bus. ProcessCommand finds the
 * controller for the current application state, logs the action and derives an action source from
 * the message type. It then records an analytics event tagged with a funnel derived from that
 * source, and hands the message to the first registered user action that accepts it. Nothing
 * happens outside the lobby and game states, and when no user action accepts the message, only the
 * log entry and the analytics event result.
 */
namespace BRITEVEX.Shared.InApp.Commands
{
    using System.Linq;
    using System.Threading.Tasks;
    using global::EventBus;
    using global::EventBus.Extensions.Commands;
    using BRITEVEX.InApp.API.Model;
    using BRITEVEX.Orchestrator.Registration;
    using SYDENOR.Common.Controllers.Infra;
    using SYDENOR.Common.Logging;
    using SYDENOR.Common.View.Communication;
    using BRITEVEX.Analytics;
    using BRITEVEX.InApp.API.Analytics;
    using BRITEVEX.InApp.API.UserMessages;
    using XLog;

    public class HandleInAppActionCommand : EventBusCommand<UserMessageModel>
    {
        private readonly ModulesOrchestrator _modulesOrchestrator;
        private readonly IObservableViewContext _observableViewContext;
        private readonly RenvatraAnalytics _analytics;
        /// <summary>
        /// Order matters: the first executor whose CanExecute returns true handles the message, and
        /// later matches are ignored.
        /// </summary>
        private readonly System.Collections.Generic.IEnumerable<UserMessages.IUserAction> _userActions;

        public HandleInAppActionCommand(
            ResponseWithTopic responseWithTopic,
            IEventBusService busService,
            ModulesOrchestrator modulesOrchestrator,
            IObservableViewContext observableViewContext,
            RenvatraAnalytics analytics,
            System.Collections.Generic.IEnumerable<UserMessages.IUserAction> userActions
            ) : base(responseWithTopic, busService)
        {
            _modulesOrchestrator = modulesOrchestrator;
            _observableViewContext = observableViewContext;
            _analytics = analytics;
            _userActions = userActions;
        }

        protected override async Task ProcessCommand(UserMessageModel userMessageModel)
        {
            var controller = GetCurrentController();

            // Outside the lobby and the game there is no controller, so the message is dropped
            // before it is logged or sent to analytics.
            if (controller == null)
            {
                return;
            }

            Log.Info(LogCategory.Feature, string.Format("Execute InApp message action {0}", userMessageModel.Data.Action));

            var source = GetActionSource(userMessageModel);

            // The event is recorded before any executor runs, so it is logged even when no
            // executor accepts the message.
            _analytics.LogEvent(_analytics.CreateEventBuilder(InAppEvents.InAppUserActionEvent(userMessageModel,
                    UserActionType.Action))
                .ApplyFunnel(GetFunnelTagByActionSource(source))
                .Build());

            var action = _userActions.Where(actionExecutor => actionExecutor.CanExecute(userMessageModel)).FirstOrDefault();
            if (action != null)
            {
                await action.Execute(controller, userMessageModel, source);
            }
        }

        /// <summary>
        /// Sources not listed here, including InApp, use "transaction"; e.g. HotToday gives
        /// "hot_today_in_app".
        /// </summary>
        private static string GetFunnelTagByActionSource(ActionSource actionSource)
        {
            switch (actionSource)
            {
                case ActionSource.LobbyBanner:
                    return "lobby_banner";
                case ActionSource.HotToday:
                    return "hot_today_in_app";
                case ActionSource.NewsFeed:
                    return "news_feed";
                case ActionSource.ClanLobby:
                    return "clan_lobby_banner";
            }

            return "transaction";
        }

        /// <summary>
        /// Message types not listed fall back to InApp and so end up with the "transaction" funnel
        /// tag.
        /// </summary>
        private static ActionSource GetActionSource(UserMessageModel msg)
        {
            switch (msg.Data.Type)
            {
                case MessageType.LobbyBanner:
                    return ActionSource.LobbyBanner;
                case MessageType.HotToday:
                    return ActionSource.HotToday;
                case MessageType.NewsFeed:
                    return ActionSource.NewsFeed;
                case MessageType.ClanLobbyBanner:
                    return ActionSource.ClanLobby;
            }

            return ActionSource.InApp;
        }

        /// <summary>
        /// Controllers are looked up by tag in the orchestrator: the lobby maps to the arena
        /// controller and a game to the slot controller.
        /// </summary>
        private IControllerBase GetCurrentController()
        {
            switch (_observableViewContext.ViewContextApplicationState)
            {
                case SYDENOR.Common.GameState.ApplicationState.Lobby:
                    return _modulesOrchestrator.GetByTag("ArenaController");
                case SYDENOR.Common.GameState.ApplicationState.Game:
                    return _modulesOrchestrator.GetByTag("SlotController");
                default:
                    return null;
            }
        }

        private static readonly Logger Log = LogManager.Default.GetLogger("HandleInAppActionCommand");
    }
}
