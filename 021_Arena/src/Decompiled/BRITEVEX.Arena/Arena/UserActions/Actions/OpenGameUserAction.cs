/*
 * Launches a game whose id is carried in a message's action data, either directly or through a
 * scroll-and-launch navigation event. Execute parses the id and looks the game up in the game
 * session. If the game can be launched and is already downloaded, it creates a
 * GameLaunchController under the calling controller; otherwise it dispatches a bubbling
 * ScrollAndLaunchGameEvent. Both paths receive the action source mapped to a GameLaunchSource. The
 * result type is DialogOpened in every case, even when parsing or lookup fails.
 */
namespace BRITEVEX.Arena.Arena.UserActions.Actions {
    #region Usings

    using System.Threading.Tasks;

    using SYDENOR.Common.Controllers.Infra;
    using SYDENOR.Common.Logging;
    using SYDENOR.Common.Session;
    using SYDENOR.Common.UI;
    using SYDENOR.Common.View;

    using BRITEVEX.AutofacExtensions.Controllers;
    using BRITEVEX.AutofacExtensions.Factories;
    using BRITEVEX.Games.API.Model;
    using BRITEVEX.InApp.API.Model;
    using BRITEVEX.InApp.API.UserMessages;
    using BRITEVEX.Shared.Common.Model;
    using BRITEVEX.Shared.Navigation.Controller;
    using BRITEVEX.Shared.Navigation.Events;
    using BRITEVEX.Shared.UserMessages;
    using GameIconViewModel = BRITEVEX.Shared.Common.Model.GameIconViewModel;

    #endregion

    public class OpenGameUserAction : UserActionBase {

        #region Fields

        private readonly GameSession _gameSession;
        private readonly ControllerFactory _controllerFactory;
        private readonly IOverlayFactory _overlayFactory;

        #endregion

        #region Constructors

        public OpenGameUserAction(GameSession gameSession, ControllerFactory controllerFactory, IOverlayFactory overlayFactory) {
            this._gameSession = gameSession;
            this._controllerFactory = controllerFactory;
            this._overlayFactory = overlayFactory;
        }
        #endregion

        #region Overrides of ActionBase

        public override bool CanExecute(UserMessageModel message) {
            return MessageAction.LaunchMachine == message.Data.Action;
        }

        public override async Task<ActionResult> Execute(IControllerBase controller, UserMessageModel message, ActionSource source) {
            int gameId;
            // Non-numeric or missing action data skips all work but still returns DialogOpened;
            // for example "abc" fails to parse, while "42" looks up game 42.
            if (int.TryParse(message.ActionData, out gameId)) {
                var game = this._gameSession.Games.GetById(gameId);
                // An unknown id only logs a warning naming the source and the id; no launch or
                // navigation happens.
                if (game == null) {
                    Log.Warn(
                        LogCategory.Feature | LogCategory.Read,
                        $"{source.ToFullName()} with OpenMachine #{gameId} cannot be processed. No such game found.");
                } else {
                    // A direct launch needs both checks to pass; a game that can launch but is not
                    // downloaded falls through to the scroll-and-launch event.
                    if (this._gameSession.Games.CanLaunch(game)
                        && this._gameSession.Games.IsDownloaded(game)) {
                        await controller.CreateAndAddController<GameLaunchController, Evtero.Unit>(
                            this._controllerFactory,
                            this._overlayFactory,
                            c => {
                                // This initializer runs on the new controller and gives it the
                                // game, the mapped launch source, and the message id as the launch
                                // source id.
                                c.Game = new GameIconViewModel { GameModel = game };
                                c.LaunchSource = GetGameLaunchSource(source);
                                c.LaunchSourceId = message.Id;
                            });
                    } else {
                        var scrollAndLaunchEvent = new ScrollAndLaunchGameEvent(gameId, GetGameLaunchSource(source));
                        controller.DispatchBubblingEvent(scrollAndLaunchEvent);

                        // Only for lobby banners does the action wait for the event's Result, so
                        // the caller's await covers the whole scroll and launch; other sources
                        // return as soon as the event is dispatched.
                        if (source == ActionSource.LobbyBanner) {
                            await scrollAndLaunchEvent.Result;
                        }
                    }
                }
            }

            return new ActionResult() {
                Type = ActionResultType.DialogOpened
            };
        }

        /// <summary>
        /// Maps four action sources one to one; every other source, including LobbyBanner, is
        /// reported as MessageCenter.
        /// </summary>
        private static GameLaunchSource GetGameLaunchSource(ActionSource source) {
            switch (source) {
                case ActionSource.InApp:
                    return GameLaunchSource.InApp;
                case ActionSource.ArenaButton:
                    return GameLaunchSource.ArenaButton;
                case ActionSource.HotTodayInApp:
                    return GameLaunchSource.HotTodayInApp;

                case ActionSource.NewsFeed:
                    return GameLaunchSource.NewsFeed;

                default:
                    return GameLaunchSource.MessageCenter;
            }
        }
        #endregion
    }
}
