/*
 * Runs a slot promotion bonus. It places a promo icon on the reels and claims any bonus spin whose
 * chosen room matches the injected promo id. It then plays a scratch-card mini-game followed by a
 * win popup. A fresh or restored bonus goes from HandleBonusEntered or HandleBonusRecoveryEntered
 * into ShowLucyScratchCardMinigame, which loads assets, animates the winning icon when the bonus
 * is not a restore, and shows the mini-game scene. A completed game leads to
 * ShowLucyScratchCardPopup, which reports the win, can share it and resumes the state machine;
 * other outcomes dispatch OpenArenaEvent instead. IsControllerAlive is rechecked after every
 * await, so no code runs once the controller has stopped.
 */
using System;
using System.Threading.Tasks;
using Core;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Slots.Events;
using SM.Slots.UI.Popups.MegaBonus;
using BRITEVEX.CommonViews.Contracts;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.EventBusExtensions;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.EventBusExtensions.Events;
using BRITEVEX.EventBusExtensions.Params;
using BRITEVEX.GameSharing.API.Model;
using BRITEVEX.GameSharing.API.Params;
using BRITEVEX.Machines.Networking.Common;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Promotions.LucyOnReels;
using BRITEVEX.Machines.Utils;
using BRITEVEX.Machines.Views.Common;
using BRITEVEX.Machines.MiniGames.Infra.LucyScratchCard;
using BRITEVEX.Sharing.API.Command;
using BRITEVEX.Sharing.API.Model;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.UI.Popups.BonusRestore;
using BRITEVEX.Machines.UI.Popups.Common;
using SYDENOR.Common.View;
using SYDENOR.Common.Utils;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using BRITEVEX.TextResources;
using static Evtero.Ext.NodeExtensions;
using Evtero.Ext;
using SYDENOR.Common.UI;

namespace BRITEVEX.Machines.Slots.Components.Promotions.LucyScratchCard
{
    internal class LucyScratchCardPromotionComponent : SlotComponentBase, SYDENOR.Common.View.IOverlayFactoryAware, Machines.Slots.Components.Composite.IStartBonusGameHandler
    {
		private const string LucyOnReelsPromotionIconName = "Lucy Bonus Icon";
		/// <summary>
		/// Set in OnInitialize and null before then, so IsPromoBonus rejects every response until
		/// initialisation has run.
		/// </summary>
		private LucyOnReelsPromotionIconInjectComponent.InjectResult _injectResult;

		private readonly LucyOnReelsPromotionIconInjectComponent _injector;
		private readonly LucyScratchCardPromotionMiniGameRequestor _requestor;
		private readonly IOverlayFactory _loadingOverlayFactory;
		private readonly SYDENOR.Common.Utils.IExecutionStrategies _executionStrategies;
		private readonly IRemoteAssetsHandler _assetsHandler;
		private readonly MachinesExecutionStrategies _machinesExecutionStrategies;
		private readonly UIFactory _uiFactory;
		private readonly IBalanceProvider _balanceProvider;
		private readonly GenericCommandProxy _commandProxy;
		private readonly IGameApi _gameApi;

		private static string PromotionIconObjectPath => "MachinePromotions/LucyScratchCard/Icons";

        /// <summary>
        /// Exposes the loading overlay factory for IOverlayFactoryAware; the same instance is
        /// passed to every RequestAndWait call below.
        /// </summary>
        public IOverlayFactory OverlayFactory => _loadingOverlayFactory;

        public LucyScratchCardPromotionComponent(LucyOnReelsPromotionIconInjectComponent injector, 
			UIFactory uiFactory, 
			IOverlayFactory loadingOverlayFactory,
			MachinesExecutionStrategies machinesExecutionStrategies,
			SYDENOR.Common.Utils.IExecutionStrategies executionStrategies,
			IRemoteAssetsHandler assetsHandler, 
			IGameApi gameApi,
			IBalanceProvider balanceProvider,
			GenericCommandProxy commandProxy)
		{
			_injector = injector;
			_uiFactory = uiFactory;
			_loadingOverlayFactory = loadingOverlayFactory;
			_balanceProvider = balanceProvider;
			_commandProxy = commandProxy;
			_gameApi = gameApi;
			_executionStrategies = executionStrategies;
			_assetsHandler = assetsHandler;
			_machinesExecutionStrategies = machinesExecutionStrategies;
			
			// The requestor shares this component's strategies and game API, but it is only bound
			// to a game id, view context and stop token later, in ShowLucyScratchCardMinigame,
			// each time a bonus starts.
			_requestor = new LucyScratchCardPromotionMiniGameRequestor(machinesExecutionStrategies, executionStrategies, gameApi);
		}

		protected override void OnStart()
		{
			base.OnStart();
			// Starts fetching the mini-game bundle here; the same key is awaited with
			// RequestAndWait once a bonus actually starts.
			_assetsHandler.RequestResources("lucy_scratch_card_promotion_minigame");
		}

		protected override void OnInitialize()
		{
			// Keeps the inject result, whose PromoId identifies this promotion's bonus and whose
			// PromoSound is driven in PlayStartAnimation.
			_injectResult = _injector.Inject(LucyOnReelsPromotionIconName, PromotionIconObjectPath, new[] { 0, 0, 1, 0, 0 });
		}

		public bool HandleBonusEntered(SpinResponseEx current, SpinResponseEx previous)
		{
			if (IsPromoBonus(current))
			{
				StartBonus(current, false);
				return true;
			}
				
			return false;
		}

        /// <summary>
        /// Same check as HandleBonusEntered, but it passes isRestore as true, which skips the
        /// win-icon animation; returning true claims the bonus for this component.
        /// </summary>
        public bool HandleBonusRecoveryEntered(SpinResponseEx current, SpinResponseEx previous)
		{
			if (IsPromoBonus(current))
			{
				StartBonus(current, true);
				return true;
			}
			return false;
		}

		/// <summary>
		/// True only when the icon was injected, the spin is a bonus, and the bonus room chosen by
		/// the server equals the injected promo id.
		/// </summary>
		bool IsPromoBonus(SpinResponseEx response)
		{
			return _injectResult != null 
				&& response.IsBonus 
				&& response.BonusChoosenRoom == _injectResult.PromoId;
		}

		private async void StartBonus(SpinResponseEx response, bool isRestore)
		{
			ShowLucyScratchCardMinigame(isRestore, response);
		}

		public Task PlayStartAnimation(SpinResponseEx response)
		{
			var winIcon = response.WinLines[0].IconsIndexes[0];
			// IconsIndexes holds a flat index over the visible grid, split by the reel count; with
			// 5 reels an index of 7 gives column 7 % 5 = 2 and row 7 / 5 = 1.
			var column = winIcon % response.ViewReels.Count;
			var row = winIcon / response.ViewReels.Count;
			var icon = response.ViewReels[column][row];

			// Animates the stopped reel entity in that cell with the default action name.
			var winIconEntity = GameEnvironment.ReelEngine.GetStopedEntity(column, row);
			GameEnvironment.ReelEngine.StartAnimation(winIconEntity, string.Empty);
			var prizeIconNode = (Evtero.Scene.V3.ControlNode) GameEnvironment.IconModel.Icon(0, icon, true);
			// The wait lasts as long as the icon's default action; if the icon model returns no
			// control node, the wait is zero.
			var prizeIconDuration = prizeIconNode == null ? 0 : prizeIconNode.Actions[string.Empty].DurationInMilliseconds;
			_injectResult.PromoSound.PostStateMachineEvent("default");
			_injectResult.PromoSound.PostStateMachineEvent("play");
			
			// The wait is timed on the reel scene's frame pulse, so it follows that scene's
			// frames.
			return Evtero.GameTimer.Wait(prizeIconDuration, Scenes.ReelScene.GetFramePulse());
		}

		private async void ShowLucyScratchCardMinigame(bool isRestore, SpinResponseEx response)
		{
			if (!IsControllerAlive)
			{
				return;
			}

			// The view context is set before loading, so RequestAndWait and the popups that follow
			// use the game view.
			SetViewContext(GameViewContext);
			var assetsReceived = await _assetsHandler.RequestAndWait("lucy_scratch_card_promotion_minigame", StopToken, ViewContext, OverlayFactory);

			if (!IsControllerAlive)
			{
				return;
			}

			OperationResult<LucyScratchCardPromotionMiniGameResult> miniGameResult;
			PopupTextDescriptor errorDescriptor;

			if (assetsReceived)
			{
				
				// Binds the requestor to this game and to the stop token before the mini-game
				// sends any request.
				_requestor.Initialise(GameId, GlobalViewContext, StopToken);
				// The balance is handed over so the mini-game can credit the win itself when the
				// server closes the bonus.
				var minigame = new LucyScratchCardPromotionMiniGame(_requestor, isRestore, _balanceProvider.Balance);
				// Restored bonuses skip the win-icon animation and go straight to the scene.
				if(!isRestore)
					await PlayStartAnimation(response);		

				if(!IsControllerAlive)
				{
					return;
				}

				// Shows the mini-game scene and waits until the popup finishes with an operation
				// result.
				miniGameResult = await this.CreateAndShowPopup(() =>
				{
					return _uiFactory.CreateAndInitialize<LucyScratchCardPromotionMiniGameScene>()
						.WithMiniGame(minigame);
				});

				if (!IsControllerAlive)
				{
					return;
				}
				
				// Only a completed game with a result goes on to the win popup and returns early;
				// a cancelled or empty result falls through to OpenArenaEvent without an error
				// popup.
				if (miniGameResult != null && miniGameResult.IsCompleted && miniGameResult.Result != null)
				{
					await ShowLucyScratchCardPopup(miniGameResult.Result, response);
					return;
				}
			}
			else
			{
				// When the asset bundle fails to load, a contact-support error popup is sent
				// through the ServicePopups command bus before the arena event below.
				errorDescriptor = new SYDENOR.Common.Utils.PopupTextDescriptor(AppResources.Popups_title_OopsEMark, "\r\n" + AppResources.Popups_message_AnErrorOccurred, AppResources.Popups_btnName_Ok);
				await _commandProxy.Execute("ServicePopups", "ContactSupport", new ContactSupportBusCommandParams(ViewContext, errorDescriptor));
			}
			
			if(!IsControllerAlive)
			{
				return;
			}
			
			// Reached after failed asset loading or an incomplete mini-game; the win popup path
			// returns earlier and resumes the state machine instead.
			DispatchBubblingEvent(OpenArenaEvent.Default);
		}
		
		private async Task ShowLucyScratchCardPopup(LucyScratchCardPromotionMiniGameResult gameResult, SpinResponseEx response)
		{
			// Loads the popup's own bundle; if it fails, the popup and the win report are skipped,
			// but the state machine still resumes below.
			bool assetsReceived = await _assetsHandler.RequestAndWait("lucy_scratch_card_promotion_popup", StopToken, ViewContext, OverlayFactory);

			if (!IsControllerAlive)
			{
				return;
			}

			if (assetsReceived)
			{
				var megaWinSoundPopupResult = await this.CreateAndShowPopup(() => _uiFactory
						.CreateAndInitialize<LucyScratchCardPromotionPopup>()
						.WithPointsWin(gameResult));

				if (!IsControllerAlive)
				{
					return;
				}
				
				if (megaWinSoundPopupResult.IsCompleted)
				{
					// The win amount is dispatched as a diving event from the parent only when the
					// popup completes, whether or not the player shares.
					Parent.DispatchDivingEvent(new WinAmountEvent(gameResult.TotalWin));
					if (megaWinSoundPopupResult.Result == SharingPopupResult.Share)
					{
						// The share token comes from the spin response, looked up for the
						// bonus-game sharing event.
						var sharing = new BonusGameSharing(gameResult.TotalWin, response.ShareTokens.GetShareTokenForEvent(BonusGameSharing.Event));
						await Share(sharing);
					}
				}
			}

			if (!IsControllerAlive)
			{
				return;
			}

			// Every path through this method that keeps the controller alive ends here, letting
			// the slot state machine continue after the bonus.
			StateMachine.Resume();
		}

		private Task Share(BonusGameSharing sharing)
		{
			// Turns the event dispatch into something awaitable: the returned task finishes only
			// when whoever handles SlotShareEvent completes the source it carries.
			var tcs = new TaskCompletionSource<ShareResult>();
			var shareEvent = new SlotShareEvent(tcs, sharing, BRITEVEX.RegistrationReminders.API.Model.RegistrationReminderTriggers.MoneyWinSharing);
			GameEnvironment.SlotEventDispatcher.Dispatch(shareEvent);
			return tcs.Task;
		}

		private Task<MachinesRequestResult<NreBonusGameResponse>> IgnoreBonusRequest()
		{
			return _gameApi.IgnoreBonus(GameId).AsMachinesRequestResult();
		}

		private Task<MachinesRequestResult<NreBonusGameResponse>> ShowErrorOnMultisession(
	Func<Task<MachinesRequestResult<NreBonusGameResponse>>> func)
		{
			return _machinesExecutionStrategies.ShowErrorOnMultisessionResponseException<MachinesRequestResult<NreBonusGameResponse>>(func, ViewContext, MachinesRequestResult<NreBonusGameResponse>.CancelledResult, DisposeToken);
		}

		private Task<MachinesRequestResult<NreBonusGameResponse>> IgnoreRequestException(
Func<Task<MachinesRequestResult<NreBonusGameResponse>>> func)
		{
			return _executionStrategies.IgnoreException<Exception, MachinesRequestResult<NreBonusGameResponse>>(func, MachinesRequestResult<NreBonusGameResponse>.CancelledResult, null);
		}

	}
}
