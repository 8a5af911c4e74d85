/*
 * Shows a signed-in player's pending in-app messages as image popups and then finishes with a
 * result for its parent. On start, unseen messages are shown one at a time in three passes by
 * type: Pic, then Gift (only when IsFirstRun is set), then Other. Each popup can trigger a
 * follow-up action such as a shop page, gift page, URL, game launch, coupon or friend invite.
 * After all passes, the highest seen message id is reported to the lobby API. The controller then
 * completes with the default result.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using XLog;

using SYDENOR.Common;
using Core;
using SYDENOR.Common.UI;
using SYDENOR.Common.Env;
using SYDENOR.Common.Network;
using SYDENOR.Common.Screen;
using SYDENOR.Common.Controllers;

using BRITEVEX.Shared;
using BRITEVEX.Shared.InApp;
using BRITEVEX.Shared.Logging;
using BRITEVEX.Shared.Settings;
using BRITEVEX.Shared.Navigation;
using BRITEVEX.Shared.Navigation.Controller;
using BRITEVEX.Games.API.Model;
using BRITEVEX.Shared.Friends;

using Evtero;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.CQRS;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.InApp.Views;
using BRITEVEX.Shared.Quareno;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.Gifts.Views;
using BRITEVEX.Shared.Gifts;
using BRITEVEX.Shared.Payments.Results;
using BRITEVEX.Shared.Payments.Controller;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.Analytics.EventStreaming;
using BRITEVEX.Shared.Common;
using GameIconViewModel = BRITEVEX.Shared.Common.Model.GameIconViewModel;

namespace BRITEVEX.Arena.Arena
{
	using Game = Evtero.Game;
	public class InAppMessageController : ControllerWithResultBase<InAppResult>
	{
		private readonly Game _game;
        private readonly UIFactory _uiFactory;
		private readonly GamerSettings _gamerSettings;
		private readonly LobbyApi _lobbyApi;
		private readonly GameSession _gameSession;
        private readonly ControllerFactory _controllerFactory;
        private readonly IOverlayFactory _overlayFactory;
        private readonly WebImageLoader _webImageLoader;
        private readonly CommandFactory _commandFactory;
        private readonly IBrowser _browser;
        private readonly RenvatraAnalytics _analytics;
        private readonly ScreenController _screenController;

        private static readonly Logger Log = LogManager.Default.GetLogger("InAppMessageController");
        /// <summary>
        /// Set by the caller before the controller starts; when false, the Gift pass is skipped and
        /// Gift messages stay unseen for a later run.
        /// </summary>
        public bool IsFirstRun;


        public InAppMessageController(Game game, UIFactory uiFactory, GamerSettings gamerSettings, LobbyApi lobbyApi, GameSession gameSession, ControllerFactory controllerFactory, IOverlayFactory overlayFactory, WebImageLoader webImageLoader, CommandFactory commandFactory, IBrowser browser, RenvatraAnalytics analytics, ScreenController screenController)
        {
            _game = game;
            _uiFactory = uiFactory;
            _gamerSettings = gamerSettings;
            _lobbyApi = lobbyApi;
            _gameSession = gameSession;
            _controllerFactory = controllerFactory;
            _overlayFactory = overlayFactory;
            _webImageLoader = webImageLoader;
            _commandFactory = commandFactory;
            _browser = browser;
            _analytics = analytics;
            _screenController = screenController;
        }

		public override bool HasFastInitialization
		{
			get { return true; }
		}

		protected override void OnInitialize()
		{
		}

        protected override async void OnStart()
		{
            // Players with zero experience get no popups, but the last-seen update below still
            // runs if ids were stored earlier.
            if (_gameSession.UserInfo.experience > 0)
			{
				// Each Where is lazy and reads SeenUserMessages when ShowMessagesOneByOne
				// enumerates it, so the later passes also see ids added by earlier passes.
				await ShowMessagesOneByOne(
					_gameSession.InApps.Where(m => m.message_type_id == UserMessage.Type.Pic && !_gamerSettings.SeenUserMessages.Contains(m.message_id)));

				if (IsFirstRun)
				{
					await ShowMessagesOneByOne(
						_gameSession.InApps.Where(m => m.message_type_id == UserMessage.Type.Gift && !_gamerSettings.SeenUserMessages.Contains(m.message_id)));
				}

				await ShowMessagesOneByOne(
					_gameSession.InApps.Where(m => m.message_type_id == UserMessage.Type.Other && !_gamerSettings.SeenUserMessages.Contains(m.message_id)));
			}

            if (_gamerSettings.SeenUserMessages.Any())
            {
                // Sends the largest id rather than the most recently shown one; for seen ids {12,
                // 40, 7} the server receives 40.
                var lastSeenId = _gamerSettings.SeenUserMessages.Max();
                using (_overlayFactory.Show(ViewContext))
                {
                    try
                    {
                        // A failed update is only logged, so an AppException here never keeps the
                        // controller from completing.
                        await _lobbyApi.UpdateLastSeenMessage(lastSeenId);
                    }
                    catch (AppException e)
                    {
                        Log.Warn(LogCategory.Feature | LogCategory.Api | LogCategory.Init, "Couldn't update last seen in-app message id to " + lastSeenId, e);
                    }
                }
            }
            
            Complete(InAppResult.Default);
		}

        private async Task ShowMessagesOneByOne(System.Collections.Generic.IEnumerable<UserMessage> messages)
		{
			// Sorts by ascending priority, then by id; for (priority 2, id 5), (1, 9), (1, 3) the
			// order is 3, 9, 5.
			var orderedMessages = messages.OrderBy(m => m.message_priority).ThenBy(m => m.message_id);
			foreach (var msg in orderedMessages)
			{
				// Checked before each message, so a stop request between popups prevents any
				// further image loads or popups.
				if (StopToken.IsCancellationRequested)
					return;

				System.IO.Stream stream;

				// The local function reads stream when it runs, and CreateAndShowPopup calls it
				// only after the image has loaded.
				Popup<InAppPopupResult> show()
				{
					return new InAppPopup(_game, _uiFactory,_webImageLoader, _screenController) {
						StreamImageData = stream,
						CloseOnTap = msg.message_act_id != UserMessage.Action.OpenAdditionalPage,
						OnShowAction = () => _analytics.LogEvent(() => new InAppImpressionSuccessEvent(msg)),
					};
				};

                Log.Trace(LogCategory.Network | LogCategory.Feature, string.Format("Loading {0} inapp #{1} with action {2} : {3}",
                    msg.message_type_id, msg.message_id, msg.message_act_id, msg.act_data));
                using (_overlayFactory.Show(ViewContext))
                {
                    // The overlay stays up only while the image downloads and is disposed before
                    // the popup appears.
                    stream = await _webImageLoader.Load(msg.message_url, StopToken, false);
                }

                // A failed download skips the message without marking it seen, so it is offered
                // again on a later run.
                if (stream == null)
                    continue;

                var result = await this.CreateAndShowPopup(_overlayFactory, show);
                // Marked seen once a popup was shown, whether it was dismissed, acted on or not
                // completed.
                _gamerSettings.SeenUserMessages.Add(msg.message_id);

                // track analytics
                if (result.IsCompleted)
                {
                    // The boolean on InAppUserActionEvent is false when the action was triggered
                    // and true otherwise; the action runs after its event is logged.
                    if (result.Result == InAppPopupResult.ActionTriggered)
                    {
                        _analytics.LogEvent(() => new InAppUserActionEvent(msg, false));
                        await ExecuteMessageAction(msg);
                    }
                    else
                    {
                        _analytics.LogEvent(() => new InAppUserActionEvent(msg, true));
                    }
                }
                else
                {
                    // A popup that did not complete is logged as an impression failure, and its
                    // action does not run.
                    _analytics.LogEvent(() => new InAppImpressionFailEvent(msg));
                }
            }
		}

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
        }

        private async Task ExecuteMessageAction(UserMessage msg)
        {
            Log.Info(LogCategory.Feature, $"Execute InApp message action {msg.message_act_id}");
            // Message types not listed in the switch do nothing. Some branches call Complete with
            // a specific result that the parent can handle.
            switch (msg.message_act_id)
            {
                case UserMessage.Action.OpenShop:
                    // The payment page result is not inspected; control simply returns to the next
                    // message afterward.
                    var coinResult = await _commandFactory.Get<OpenPaymentPageCommand>().Execute(this);
                    break;

                case UserMessage.Action.OpenGifts:
                    var giftResult = await _commandFactory.Get<OpenGiftPageCommand>().Execute(this);
                    // Only the free-spins outcome of the gift page is passed to the parent, along
                    // with its spin amount.
                    if (giftResult.Result == OpenGiftPageCommand.Result.OpenFreeSpins)
                        Complete(new InAppResult() {Type = InAppResultType.CollectFreeSpins, FreeSpinsAmount = giftResult.FreeSpinsAmount});
                    break;

                case UserMessage.Action.OpenUrl:
                    // act_data holds the URI for this action.
                    _browser.BrowseUri(msg.act_data);
                    break;

                case UserMessage.Action.OpenMachine:
                    int gameId;
                    // act_data must be a decimal game id; a non-numeric value ends the action
                    // silently, without a warning.
                    if (!Int32.TryParse(msg.act_data, out gameId))
                        break;

                    // Looks up the id in the session's game list; an id that is not found is
                    // logged and not launched.
                    var game = _gameSession.Games.GetById(gameId);
                    if (game == null)
                    {
                        Log.Warn(LogCategory.Feature | LogCategory.Read, $"InApp with OpenMachine #{gameId} cannot be processed. No such game found.");
                        break;
                    }

                    // Waits for the game launch controller to finish, tagging the launch as coming
                    // from an in-app message.
                    await
                        this.CreateAndAddController<BRITEVEX.Shared.Navigation.Controller.GameLaunchController, Unit>(this._controllerFactory,
                            this._overlayFactory, controller => { controller.Game = new GameIconViewModel {GameModel = game}; controller.LaunchSource = GameLaunchSource.InAppMessage; });
                    break;

                case UserMessage.Action.OpenInviteFriends:
                {
                    // The invite popup is shown with no setup delegate, and its result is not
                    // used.
                    await this.CreateAndAddController<InviteFriendsPopupController, string[]>(_controllerFactory, _overlayFactory, null);
                    break;
                }
                case UserMessage.Action.OpenTournamania:
                    Complete(new InAppResult() {Type = InAppResultType.OpenTournamania});
                    break;
                    
                case UserMessage.Action.OpenCoupon:
                    // An empty coupon code skips the command entirely.
                    if (string.IsNullOrEmpty(msg.act_data)) break;
                    
                    var couponResult = await _commandFactory.Get<CollectCouponCommand>().Execute(this, msg.act_data);
                    // An already-collected coupon is passed to the parent as a free-spins result
                    // using the command's amount.
                    if (couponResult.Result == CollectCouponCommand.Result.AlreadyCollected)
                    {
                        Complete(new InAppResult() {Type = InAppResultType.CollectFreeSpins, FreeSpinsAmount = couponResult.FreeSpinsAmount});
                    }
                    else if (couponResult.Result == CollectCouponCommand.Result.Success && !StopToken.IsCancellationRequested)
                    {
                        // After a successful collection, the gifts trigger is sent only if the
                        // controller has not been stopped during the collection.
                        await _commandFactory.Get<SendGiftsTriggerCommand>().Execute(this, SendGiftsTrigger.OffersPopUp);
                    }

                    break;

                case UserMessage.Action.OpenLightitoPacks:
                    // Opens the Packs tab when the LightitoPacks feature is enabled for this
                    // session and falls back to the Coins tab otherwise.
                    var coinstransactions = _gameSession.IsFeatureEnabled(GameFeature.LightitoPacks) ? PaymentPageTabs.Packs : PaymentPageTabs.Coins;
                    var lightitoPacksResult = await _commandFactory.Get<OpenPaymentPageCommand>().Execute(this, shopsource: coinstransactions );
                    break;

            }
        }

    }
}
