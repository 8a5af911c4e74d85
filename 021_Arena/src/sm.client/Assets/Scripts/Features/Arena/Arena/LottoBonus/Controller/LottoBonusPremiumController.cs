/*
 * Drives the paid "premium" lotto bonus screen, from the purchase offer through the ball shuffle
 * to collecting the win. OnStart first asks for in-app messages for the LottoBonusWon trigger and
 * then continues in Resume, either directly or when the event bus publishes InAppsShown. Resume
 * loads resources and does one of two things: in restore mode it rebuilds the screen from a spin
 * result, otherwise it loads payment and bonus settings for the offer. A purchase runs
 * BuyWithRealMoney, then HandlePurchaseCompleted, then OnPurchaseSuccess; the shuffle button
 * animates the balls and the collect or close buttons end in Finish. A purchase-recovery handler
 * can complete the purchase instead, and it coordinates with a running purchase through
 * _cancelPaymentCts, _isPurchaseInProgressTcs and _isBought.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using Core;
using Core.Utils;
using DynamicConfig;
using EventBus;
using EventBus.Extensions;
using InAppPurchases;
using Evtero;
using Evtero.Components;
using Evtero.Ext;
using Evtero.Ext.Scene;
using Evtero.Scene.V3;
using Nito.AsyncEx;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Logging;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ViewContext;
using SYDENOR.Common.Utils;
using SYDENOR.Common.View;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.FeaturesTracking;
using BRITEVEX.Arena.Arena.LottoBonus.Animation;
using BRITEVEX.Arena.Arena.LottoBonus.BonusHandler;
using BRITEVEX.Arena.Arena.LottoBonus.Model;
using BRITEVEX.Arena.Arena.LottoBonus.Models;
using BRITEVEX.Arena.Arena.LottoBonus.Settings;
using BRITEVEX.Arena.Arena.LottoBonus.View;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Bonuses.API.Contracts;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.Bonuses.API.Models.LottoBonus;
using BRITEVEX.Bonuses.API.Models.MegaBonus;
using BRITEVEX.Bonuses.API.Models.Settings;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.Contracts.GameState;
using BRITEVEX.Contracts.Notifications;
using BRITEVEX.Contracts.Settings;
using BRITEVEX.Contracts.SocialNetwork;
using BRITEVEX.Contracts.UserBonusService;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.InApp.API.Interfaces;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.Payments.API.Contracts.Benefits;
using BRITEVEX.Payments.API.Contracts.View;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.Payments.API.Model.Result;
using BRITEVEX.Promotions.Model;
using BRITEVEX.RegistrationReminders.API.Model;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using SM.Segmentation.API;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Sharing.API;
using BRITEVEX.Sharing.API.Command;
using BRITEVEX.Sharing.API.Model;
using BRITEVEX.Shared.Gifts.View;
using BRITEVEX.Shared.Payments.View;
using BRITEVEX.Trs.API.Contracts.Service;
using BRITEVEX.Trs.API.Model.Loyalty;
using BRITEVEX.Trs.API.Settings;
using BRITEVEX.CommonViews.Overlays;
using BRITEVEX.TextResources;
using BRITEVEX.TimeBonuses.API.Model;
using BRITEVEX.TimeBonuses.API.Model.LottoBonus.Settings;
using BRITEVEX.TimeBonuses.API.Service;
using BRITEVEX.UserBonuses.API;
using BRITEVEX.UserBonuses.API.Arena.Lotto;
using XLog;

namespace BRITEVEX.Arena.Arena.LottoBonus.Controller
{
	using Game = Evtero.Game;
	using PaymentResultPopup = BRITEVEX.Shared.Payments.View.V3.PaymentResultPopup;
	using AlreadyCollectedPopup = BRITEVEX.Shared.Gifts.View.V3.AlreadyCollectedPopup;
	public class LottoBonusPremiumController : LottoBonusControllerBase<LottoBonusPremiumScreen>
	{
		/// <summary>
		/// Milliseconds, passed as AutoCloseTimeInMilliseconds to the in-app messages shown before
		/// the screen, so they close after 20 seconds.
		/// </summary>
		private const int AutoCloseTime = 20000;
		/// <summary>
		/// Value WinBallCount returns when the three-ball feature is enabled.
		/// </summary>
		private const int MaxSupportedWinBallsAmount = 3;
		/// <summary>
		/// Dialog name passed to the extra-benefits tracking calls and to BuyWithRealMoney for the
		/// main offer; the next constant plays the same role for the are-you-sure popup.
		/// </summary>
		private const string LottoPremiumDialogName = "lotto premium";
		private const string LottoPremiumAreYouSureDialogName = "lotto premium are you sure";

		/// <summary>
		/// Returned by GetDefaultTrsFakeBonusPercentages; the base class receives it next to the
		/// dynamic config node name from GetFakeTrsBonusDynamicConfigNode.
		/// </summary>
		private static readonly int[] DefaultTrsFakeBonusPercentages = { 0, 10, 20, 30, 50, 75, 100 };
		private static readonly Logger Log = LogManager.Default.GetLogger("LottoBonusPremiumController");

		/// <summary>
		/// Assigned from outside the controller and read only when SetupPaymentData passes it to
		/// Screen.Init.
		/// </summary>
		public List<double> LottoBonusFreeMultipliers;
		/// <summary>
		/// Base amount that OnCloseButtonClicked multiplies by the best possible multiplier to show
		/// the stake in the are-you-sure popup.
		/// </summary>
		public double LottoBonusValue;
		/// <summary>
		/// When true, the bonus is already paid for: no fade node or buy tracking, the screen is
		/// rebuilt from a spin result, cancelling is not offered, and OnBonusRecovered does
		/// nothing.
		/// </summary>
		public bool IsRestore;
		
		private readonly IBonusSettingsApi _bonusSettingsApi;
		private readonly IPaymentPopups _paymentPopups;
		private readonly IOverlayFactoryWithText _overlayFactory;
		private readonly IEventBusService _eventBusService;
		private readonly IBonusPurchaseRecoverService _bonusPurchaseRecoverService;
		/// <summary>
		/// Cancelled on a buy click, on recovery and on stop; BuyWithRealMoney captures its token
		/// at the start of each purchase to tell whether recovery cut the payment short.
		/// </summary>
		private readonly RepeatableCancellationTokenSource _cancelPaymentCts = new RepeatableCancellationTokenSource();
		private readonly GenericCommandProxy _commandProxy;
		private readonly IExtraBenefitsFlow _extraBenefitsFlow;
		private readonly LottoBonusPremiumIndexesConverter _indexesConverter;
		private readonly ITimeBonusesService _timeBonusesService;
		/// <summary>
		/// Disposed in Resume and again in OnDispose, which covers the case where Resume never ran.
		/// </summary>
		private IDisposable _inappClosedSubscriptionToken;
		/// <summary>
		/// Created already completed, so OnBonusRecovered does not wait when no purchase is
		/// running. Each purchase replaces it with an incomplete source, which is completed when
		/// the purchase is handled or cancelled by recovery.
		/// </summary>
		private TaskCompletionSource _isPurchaseInProgressTcs = new TaskCompletionSource();

		/// <summary>
		/// OnStart treats false as "no message shown" and calls Resume at once; otherwise Resume
		/// waits for the InAppsShown event.
		/// </summary>
		private async Task<bool> RequestBeforePremiumLottoBonusInApps()
		{
			// Snapshot-back showing with the fade fully on, so the messages appear over a black
			// overlay in this screen's view context.
			var customShowingBehavior = ShowingBehaviorHelper.ConfigureFade(
				ShowingBehaviors<AbstractNode>.SnapshotBackShowingBehavior(),
				f => { f.FadeCoefficient = 1; });

			return await CommandFactory.Get<IPullUserMessagesForSpecifiedTriggerCommand>().Execute(InAppEventType.LottoBonusWon, null,
				new InAppModelSettings
				{
					AutoCloseTimeInMilliseconds = AutoCloseTime,
					CustomViewContext = ViewContext,
					CustomShowingBehavior = customShowingBehavior,
					CustomOverlayFactory = _blackOverlayFactory
				});
		}

		/// <summary>
		/// Filled by SetupPaymentData from the server settings; its multipliers drive the offer
		/// screen and the are-you-sure amount.
		/// </summary>
		private MegaBonusValuesResponse _bonusSettings;
		/// <summary>
		/// Set by SpinBonus either in OnPurchaseSuccess or in GetSpinResult; everything from the
		/// shuffle onward reads the selected balls from it.
		/// </summary>
		private SpinLottoBonusResponse _spinResult;
		/// <summary>
		/// True when one of the selected indexes equals the super ball index; it requires
		/// _spinResult and its bonus info to be set.
		/// </summary>
		private bool IsSuperBall => _spinResult.multipliersBonusInfo.selectedIndexes.Contains(_spinResult.superBallIndex);
		private FadeNode _fadeNode;
		/// <summary>
		/// True only on a fresh offer before purchase. When false, the close button shows the
		/// terminate-app message instead of the are-you-sure popup.
		/// </summary>
		private bool _canCancel;
		/// <summary>
		/// Set by OnPurchaseSuccess so that OnBonusRecovered does not run the success path a second
		/// time.
		/// </summary>
		private bool _isBought;
		private readonly ISocialNetworkProfileProvider _socialNetworkProfileProvider;
		private readonly BlackOverlayFactory _blackOverlayFactory;

		private int WinBallCount
		{
			get
			{
				// The three-ball feature id wins over the two-ball segment; with neither enabled
				// the count is one.
				if (FeatureProvider.IsFeatureIdEnabled(GameFeatureString.LottoBonus3Balls))
				{
					return MaxSupportedWinBallsAmount;
				}

				return FeatureProvider.IsSegmentIdEnabled(GameFeature.LottoBonus2Balls) ? 2 : 1;
			}
		}

		private IntroScreenTypes IntroScreenType
		{
			get
			{
				// Maps the ball count to its intro variant, and falls back to the three-ball intro
				// for any other count.
				switch (WinBallCount)
				{
					case 3:
						return IntroScreenTypes.ThreeBallsIntro;
					case 2:
						return IntroScreenTypes.TwoBallsIntro;
					case 1:
						return IntroScreenTypes.OneBallIntro;
					default:
						return IntroScreenTypes.ThreeBallsIntro;
				}
			}
		}

		protected override BonusTypeId BonusType => BonusTypeId.LottoBonus;

		private readonly ILoyaltyService _loyaltyService;

		public LottoBonusPremiumController(
			IUIFactory uiFactory,
			ICommandFactory commandFactory,
			IBonusSettingsApi bonusSettingsApi,
			ILottoBonusApi lottoBonusApi,
			IPaymentPopups paymentPopups,
			IExecutionStrategies executionStrategies,
			GameSession gameSession,
			ITrsService trsService,
			ILoyaltyService loyaltyService,
			Game game,
			RenvatraAnalytics renvatraAnalytics,
			IBalanceUpdater balanceUpdater,
			IAllowNotificationsTrigger allowNotificationsTrigger,
			LottoBonusSettings lottoBonusSettings,
			IDynamicConfig dynamicConfig,
			IOverlayFactoryWithText overlayFactoryWithText,
			IRemoteAssetsHandler assetsHandler,
			IExtraBenefitsFlow extraBenefitsFlow,
			LoyaltySettings loyaltySettings,
			IEventBusService eventBusService,
			IBonusPurchaseRecoverService bonusPurchaseRecoverService,
			IApplicationStateHolder applicationStateHolder,
			GenericCommandProxy commandProxy, IFeatureProvider featureProvider, ISocialNetworkProfileProvider socialNetworkProfileProvider, ISharingAvailabilityProvider sharingAvailabilityProvider, IGamerSettings gamerSettings, BlackOverlayFactory blackOverlayFactory, IUserBonusService userBonusService, ITimeBonusesService timeBonusesService)
			: base(
				uiFactory, overlayFactoryWithText, commandFactory, lottoBonusApi, executionStrategies, gameSession, game,
				renvatraAnalytics,
				balanceUpdater,
				allowNotificationsTrigger, trsService, loyaltyService, dynamicConfig, lottoBonusSettings, assetsHandler, loyaltySettings, eventBusService, applicationStateHolder, featureProvider,
				sharingAvailabilityProvider, gamerSettings, userBonusService)
		{
			_bonusSettingsApi = bonusSettingsApi;
			_paymentPopups = paymentPopups;
			_overlayFactory = overlayFactoryWithText;
			_eventBusService = eventBusService;
			_bonusPurchaseRecoverService = bonusPurchaseRecoverService;
			_commandProxy = commandProxy;
			_socialNetworkProfileProvider = socialNetworkProfileProvider;
			_blackOverlayFactory = blackOverlayFactory;
			_timeBonusesService = timeBonusesService;
			_loyaltyService = loyaltyService;
			_extraBenefitsFlow = extraBenefitsFlow;
			// Converts selected ball indexes into shuffle destinations; the screen also receives
			// it in Init and InitRestore.
			_indexesConverter = new LottoBonusPremiumIndexesConverter();

			// Completes the first source so that a recovery arriving before any purchase passes
			// the await in OnBonusRecovered at once.
			_isPurchaseInProgressTcs.SetResult();
		}

		/// <summary>
		/// Reached from HandlePurchaseCompleted or from OnBonusRecovered. It removes the recovery
		/// handler so recovery cannot fire again, marks the bonus bought and blocks cancelling.
		/// Under an overlay it spins the bonus, unless the time-bonuses service is used, in which
		/// case the spin is deferred to the shuffle click. It then refreshes loyalty and readies
		/// the shuffle.
		/// </summary>
		public async Task OnPurchaseSuccess()
		{
			Log.Info(LogCategory.Feature | LogCategory.Payments, "Purchase completed");
			_bonusPurchaseRecoverService.RemoveBonusHandler(BonusType);
			_isBought = true;

			TrackImpressionSuccessEvent(GameFeatureDialogTypes.GrandGold);
			Screen.ResetLottoBonusBanner();

			_canCancel = false;

			using (OverlayFactory.Show(ViewContext))
			{
				if (!UseTimeBonusesService)
				{
					_spinResult = await SpinBonus();

					// A dead controller or an invalid spin ends the flow with nothing won, after
					// tracking the failure.
					if (!IsControllerAlive || CheckSpinResultBroken())
					{
						TrackImpressionFailedEvent();
						Complete(LottoBonusResult.Nothing);
						return;
					}
				}

				await _loyaltyService.Update(updateGamerSettings: false);

			}

			// Called after the overlay scope ends, so the shuffle is prepared with the overlay
			// already hidden.
			Screen.PrepareShuffle();
		}

		protected override async void OnStart()
		{
			_eventBusService.Publish("Payments.Popup", "PaymentPopupOpened", PaymentPageType.LottoPremium);

			// A fade node covers the canvas during loading on a fresh offer; Resume removes it
			// just before showing the screen.
			if (!IsRestore)
			{
				TrackUserBuyEvent(TransactionSourceType.LottoSpinPremiumBonus);
				_fadeNode = new FadeNode(Game, 1);
				Canvas.AddChild(_fadeNode);
			}

			// Subscribes before requesting messages so that an InAppsShown published while they
			// are displayed still triggers Resume.
			_inappClosedSubscriptionToken = _eventBusService.SubscribeSimple(
				"InApps", "InAppsShown",
				OnInappClosed);

			if (!await RequestBeforePremiumLottoBonusInApps())
			{
				Resume();
			}
		}
		
		private void OnInappClosed()
		{
			Resume();
		}

		private async Task Resume()
		{
			// Disposing the subscription first stops a later InAppsShown from running Resume a
			// second time.
			_inappClosedSubscriptionToken.DisposeIfNotNull();

			bool isResourcesLoaded = await TryCreateResources("lottobonus_premium");

			// Without the "lottobonus_premium" resources the screen cannot be built, so the flow
			// ends with nothing won.
			if (!IsControllerAlive || !isResourcesLoaded)
			{
				Complete(LottoBonusResult.Nothing);
				return;
			}

			using (OverlayFactory.Show(ViewContext))
			{
				if (IsRestore)
				{
					List<double> multipliers = new List<double>();
					int superBallIndex;
					double maxMultiplier;
					double superBallMultiplier;

					if (UseTimeBonusesService)
					{
						// In time-bonus mode the multipliers come from the ball models and the
						// last ball is the super ball; with five models, for example,
						// superBallIndex is 4.
						var timeBonusesSettings = await _timeBonusesService.GetSettings(BonusType, bonusOwnerGamerId: -1) as LottoBonusSettingsModel;

						if (!IsControllerAlive)
						{
							Complete(LottoBonusResult.Nothing);
							return;
						}

						foreach (var ballModel in timeBonusesSettings.BallModels)
						{
							multipliers.Add(ballModel.Multiplier);
						}

						superBallIndex = timeBonusesSettings.BallModels.Count - 1;
					}
					else
					{
						// GetSpinResult completes the controller on its own failures; this check
						// only guards the code below against a controller that is no longer alive.
						await GetSpinResult();

						if (!IsControllerAlive)
						{
							Complete(LottoBonusResult.Nothing);
							return;
						}

						multipliers = _spinResult.multipliersBonusInfo.multipliers;
						superBallIndex = _spinResult.superBallIndex;
					}
					
					// Sums the WinBallCount largest multipliers, the best win the screen can
					// advertise.
					maxMultiplier = CalculateMaxMultiplier(multipliers, WinBallCount);
					superBallMultiplier = multipliers[superBallIndex];

					await Screen.InitRestore(
						multipliers,
						maxMultiplier,
						superBallMultiplier,
						_indexesConverter,
						IntroScreenType,
						StopToken);

					TrackImpressionSuccessEvent(GameFeatureDialogTypes.GrandGold);
				}
				else
				{
					await SetupPaymentData();
				}
			}

			ShowPromotion();

			// Cancelling is offered only for a fresh offer; a restored, already-paid bonus cannot
			// be backed out of.
			_canCancel = !IsRestore;
			// Registered only after setup, so recovery cannot run against a half-built screen;
			// OnPurchaseSuccess and OnStop remove it again.
			_bonusPurchaseRecoverService.AddBonusHandler(BonusType, OnBonusRecovered);

			Screen.BuyButtonClicked += OnBuyButtonClicked;
			Screen.ShuffleButtonClicked += OnShuffleButtonClicked;
			Screen.CloseButtonClicked += OnCloseButtonClicked;
			Screen.WinResultViewCloseButtonClicked += OnWinResultViewCloseButtonClicked;
			Screen.WinResultViewCollectButtonClicked += OnWinResultViewCollectButtonClicked;
			// While the balance indicator animates, the displayed balance is lowered by BonusValue
			// over the duration of the animation.
			Screen.BalanceIndicationAnimator.RunUpdateBalance += duration =>
			{
				BalanceUpdater.DecreaseDelta(BonusValue, duration);
			};

			if (!IsRestore)
			{
				Canvas.RemoveChild(_fadeNode);
			}

			// Shows the screen with the fade fully on; the animator below then fades it out to
			// reveal the screen.
			ViewContext.Show(Screen, StopToken, ShowingBehaviorHelper.ConfigureFade(ShowingBehaviors<AbstractNode>.EmptyShowingBehavior(), f => { f.InitialFadeCoefficient = 1; }));

			using (var animator = new LottoFadeAnimator(Game, Screen, LottoFadeAnimator.Mode.FadeOut))
			{
				await animator.Animate();
			}
		}

		/// <summary>
		/// Used in restore mode and, with the time-bonuses service, on the shuffle click. Each
		/// failure path completes the controller with nothing won, so callers check
		/// IsControllerAlive afterwards. The null check comes before CheckSpinResultBroken because
		/// that method reads _spinResult without a null guard.
		/// </summary>
		private async Task GetSpinResult()
		{
			_spinResult = await SpinBonus();

			if (!IsControllerAlive)
			{
				Complete(LottoBonusResult.Nothing);
				return;
			}

			await _loyaltyService.Update(updateGamerSettings: false);

			if (!IsControllerAlive)
			{
				Complete(LottoBonusResult.Nothing);
				return;
			}

			if (_spinResult == null)
			{
				TrackImpressionFailedEvent();
				Complete(LottoBonusResult.Nothing);
				return;
			}

			if (CheckSpinResultBroken())
			{
				TrackImpressionFailedEvent();
				Log.Error("Recovery flow. Bad SpinResponse");
				Complete(LottoBonusResult.Nothing);
			}
		}

		/// <summary>
		/// Rejects a spin result whose data would break indexing later. Example: with 8
		/// multipliers, selected indexes [2, 9] are broken because 9 &gt;= 8, and so is a list of
		/// four indexes, which exceeds three. The super ball index is rejected if negative or
		/// greater than the multiplier count.
		/// </summary>
		private bool CheckSpinResultBroken()
		{
			const int maxWinBallsAmount = 3;
			var multipliersBonusInfo = _spinResult.multipliersBonusInfo;
			return multipliersBonusInfo == null ||
				multipliersBonusInfo.multipliers.IsNullOrEmpty() ||
				multipliersBonusInfo.selectedIndexes.IsNullOrEmpty() ||
				multipliersBonusInfo.selectedIndexes.Count > maxWinBallsAmount ||
				multipliersBonusInfo.selectedIndexes.Any(index => index >= multipliersBonusInfo.multipliers.Count) ||
				_spinResult.superBallIndex < 0 ||
				_spinResult.superBallIndex > multipliersBonusInfo.multipliers.Count;
		}

		/// <summary>
		/// Undoes the work of Resume: it drops the fade node, detaches the screen handlers and the
		/// recovery handler, and cancels any pending payment token. It then publishes the closed
		/// event that pairs with the opened event from OnStart.
		/// </summary>
		protected override void OnStop()
		{
			if (_fadeNode != null)
			{
				Canvas.RemoveChild(_fadeNode, ComponentRemoveMode.KillComponent);
				_fadeNode.Dispose();
			}

			if (Screen != null)
			{
				Screen.BuyButtonClicked -= OnBuyButtonClicked;
				Screen.ShuffleButtonClicked -= OnShuffleButtonClicked;
				Screen.CloseButtonClicked -= OnCloseButtonClicked;
				Screen.WinResultViewCloseButtonClicked -= OnWinResultViewCloseButtonClicked;
				Screen.WinResultViewCollectButtonClicked -= OnWinResultViewCollectButtonClicked;
				Screen.LottoBonusShown -= ShowExtraBenefitsBox;
			}

			_bonusPurchaseRecoverService.RemoveBonusHandler(BonusType);
			_cancelPaymentCts.Cancel();
			_eventBusService.Publish("Payments.Popup", "PaymentPopupClosed", PaymentPageType.LottoPremium);
		}

		protected override void OnDispose()
		{
			// Disposes the subscription here as well, in case Resume never ran to dispose it.
			_inappClosedSubscriptionToken.DisposeIfNotNull();
			_cancelPaymentCts.Dispose();
			base.OnDispose();
		}

		protected override Task ShowAlreadyCollectedPopup()
		{
			return this.CreateAndShowPopup<Unit, LottoBonusPremiumController, AbstractNode>(() =>
				UIFactory.CreateAndInitialize<AlreadyCollectedPopup>()
					.AsLottoPremiumBonus());
		}

		/// <summary>
		/// This override and the two after it supply the TRS bonus percentages, their dynamic
		/// config node and their fallback values to the base class.
		/// </summary>
		protected override Dictionary<LoyaltyStatus, double> GetTrsBonusPercentages()
		{
			return TrsService.LottoBonusPremiumTrsPercents;
		}

		protected override string GetFakeTrsBonusDynamicConfigNode()
		{
			return "lotto_bonus:fake_premium_status_percents";
		}

		protected override int[] GetDefaultTrsFakeBonusPercentages()
		{
			return DefaultTrsFakeBonusPercentages;
		}

		private async Task SetupPaymentData()
		{
			// Started without awaiting, so the settings request runs while the payment page loads.
			// An AppException yields null instead of throwing.
			var getBonusSettingsTask = Exec.AsyncBlock(() => _bonusSettingsApi.GetBonusSettings(BonusType))
				.With(func => ExecutionStrategies.IgnoreException<AppException, GetBonusSettingsResponse>(func, null))
				.Build();

			bool result = await _extraBenefitsFlow.GetPaymentPage(PaymentPageType.LottoPremium);

			if (StopToken.IsCancellationRequested)
			{
				Complete(LottoBonusResult.Nothing);
				return;
			}

			// Without the payment page there is nothing to buy; the failure is tracked under the
			// main dialog name.
			if (!result)
			{
				TrackMonetizationFailedEvent(LottoPremiumDialogName);
				Complete(LottoBonusResult.Nothing);
				return;
			}

			var getBonusSettingsResult = await getBonusSettingsTask;

			if (getBonusSettingsResult != null)
			{
				// The response is keyed by bonus type; a missing key leaves _bonusSettings null,
				// and the next check then ends the flow.
				_bonusSettings = getBonusSettingsResult.ContainsKey(BonusType)
					? getBonusSettingsResult[BonusType]
					: null;
			}

			if (_bonusSettings == null)
			{
				Complete(LottoBonusResult.Nothing);
				return;
			}

			if (_bonusSettings.multipliers == null || _bonusSettings.multipliers.Count == 0)
			{
				Log.Error("Regular flow. Bad BonusSettingsResponse");
				Complete(LottoBonusResult.Nothing);
				return;
			}

			if (StopToken.IsCancellationRequested)
			{
				Complete(LottoBonusResult.Nothing);
			}

			_extraBenefitsFlow.TrackImpressionSuccess(LottoPremiumDialogName);
			// Example: multipliers [1, 2, 5, 3, 10] with two win balls sort to [1, 2, 3, 5, 10],
			// and the last two sum to 15.
			var maxMultiplier = CalculateMaxMultiplier(_bonusSettings.multipliers, WinBallCount);
			var superBallMultiplier = _bonusSettings.multipliers[_bonusSettings.superBallIndex];

			// Subscribed before Init; ShowExtraBenefitsBox unsubscribes itself, so the
			// extra-benefits box is set up only once.
			Screen.LottoBonusShown += ShowExtraBenefitsBox;

			await Screen.Init(
				LottoBonusFreeMultipliers,
				_bonusSettings.multipliers,
				_extraBenefitsFlow.PurchaseCost,
				maxMultiplier,
				superBallMultiplier,
				_indexesConverter,
				StopToken,
				IntroScreenType);
		}

		private void ShowExtraBenefitsBox()
		{
			Screen.LottoBonusShown -= ShowExtraBenefitsBox;
			_extraBenefitsFlow.SetupExtraBenefitsBox(Screen.ExtraBenefitsContainer, PaymentPageType.LottoPremium);
		}

		/// <summary>
		/// The LottoSpinPremium promotion takes priority over ExtraLottoSpinPremium; only one
		/// banner is shown.
		/// </summary>
		private void ShowPromotion()
		{
			LottoBonusPremiumData promotionData = null;

			if (GameSession.Promotions.IsEnabled(GamePromotion.LottoSpinPremium))
			{
				promotionData = GameSession.Promotions.Get(GamePromotion.LottoSpinPremium).GetData<LottoBonusPremiumData>();
			}
			else if (GameSession.Promotions.IsEnabled(GamePromotion.ExtraLottoSpinPremium))
			{
				promotionData = GameSession.Promotions.Get(GamePromotion.ExtraLottoSpinPremium).GetData<LottoBonusPremiumData>();
			}

			if (promotionData != null && promotionData.CanShowBanner())
			{
				// Labels are cut to 60 characters, so a 75-character label shows only its first
				// 60.
				var label = promotionData.label.Length > 60 ? promotionData.label.Substring(0, 60) : promotionData.label;
				Screen.SetPromotion(label);
			}
		}

		/// <summary>
		/// Before purchase it offers an are-you-sure popup with the largest possible win. Example:
		/// a max multiplier of 15 and a LottoBonusValue of 1000 give 15000. With the TRS segment on
		/// and a loyalty percent of 0.2, it adds 3000 and shows 18000.
		/// </summary>
		private async void OnCloseButtonClicked()
		{
			if (!_canCancel)
			{
				ShowTerminateAppMessage();
			}
			else
			{
				_extraBenefitsFlow.TrackUserActionCanceled(LottoPremiumDialogName);
				_extraBenefitsFlow.TrackImpressionSuccess(LottoPremiumAreYouSureDialogName);
				TrackUserBuyEvent(TransactionSourceType.LottoSpinPremiumBonusAreYouSure);
				Screen.FinishAnimations();
				Screen.Reset();
				LobbyPopupViewType popupViewId = FeatureProvider.IsSegmentIdEnabled(GameFeature.TrsLottoBonusPremiumAreYouSure)
													? LobbyPopupViewType.LottoPremiumTrsTitleNormal
													: LobbyPopupViewType.Commmon;
				bool isLottoPremiumWithTrs = FeatureProvider.IsSegmentIdEnabled(GameFeature.TrsLottoBonusPremiumAreYouSure);
				double maxMultiplier = CalculateMaxMultiplier(_bonusSettings.multipliers, WinBallCount);
				double multipliedBonusValue = maxMultiplier * LottoBonusValue;
				double trsBonusValue = isLottoPremiumWithTrs ? multipliedBonusValue * LoyaltyPercents[UserLoyaltyStatus] : 0;

				// The popup needs the "lobby_popups" assets; if they fail to load or the
				// controller dies meanwhile, the screen closes.
				if (!await AssetsHandler.RequestAndWait("lobby_popups", StopToken) || !IsControllerAlive)
				{
					CloseScreen();
				}
				else
				{
					var popup = (await TaskUtils.Run(() => UIFactory.Create<AreYouSurePopup>(true, (int)popupViewId)))
						.With(multipliedBonusValue + trsBonusValue, _extraBenefitsFlow.FormattedCostWithCurrencySign, popupViewId)
						.ForLottoPremium(
							_extraBenefitsFlow.FormattedCostWithCurrencySign,
							isLottoPremiumWithTrs,
							GameSession.BonusModel.LottoBonusModel.RequiredNumberOfDays);
					var showAreYouSurePopupResult = await this.ShowPopup(popup, ViewContext);

					// Confirming starts the same purchase as the buy button, but with the
					// are-you-sure source and dialog name.
					if (showAreYouSurePopupResult.IsCompleted)
					{
						await BuyWithRealMoney(TransactionSourceType.LottoSpinPremiumBonusAreYouSure, LottoPremiumAreYouSureDialogName);
					}
					else
					{
						_extraBenefitsFlow.TrackUserActionCanceled(LottoPremiumAreYouSureDialogName);
						CloseScreen();
					}
				}
			}
		}

		/// <summary>
		/// Hides the screen and gives the allow-notifications trigger its chance before completing
		/// with nothing won.
		/// </summary>
		private async void CloseScreen()
		{
			Screen.Hide();
			await AllowNotificationsTrigger.CheckTrigger(this, AllowNotificationsSource.LobbyShown);
			Complete(LottoBonusResult.Nothing);
		}

		private async void OnBuyButtonClicked()
		{
			// Cancels the source before BuyWithRealMoney reads its token for this purchase.
			_cancelPaymentCts.Cancel();
			Screen.FinishAnimations();
			Screen.Reset();
			await BuyWithRealMoney(TransactionSourceType.LottoSpinPremiumBonus, LottoPremiumDialogName);
		}

		/// <summary>
		/// Captures the payment token before buying and replaces _isPurchaseInProgressTcs so that
		/// recovery waits for this purchase. A Cancelled status together with a cancelled token
		/// means recovery took over: the source is completed so OnBonusRecovered can continue, and
		/// the result is not handled here.
		/// </summary>
		private async Task BuyWithRealMoney(TransactionSourceType transactionSourceType, string dialogName)
		{
			CancellationToken token = _cancelPaymentCts.Token;
			PaymentFlowResult result;

			using (_overlayFactory.WithPurchaseInProcessText(3000).Show(ViewContext))
			{
				_isPurchaseInProgressTcs = new TaskCompletionSource();
				result = await _extraBenefitsFlow.BuyWithSlotoBucks(this, transactionSourceType, PaymentType.LottoPremium, dialogName);
			}

			if (token.IsCancellationRequested && result.Status == PaymentFlowStatus.Cancelled)
			{
				_isPurchaseInProgressTcs.SetResult();

				Log.Info(LogCategory.Payments, "Payment cancelled by recovery");
				return;
			}

			if (IsControllerAlive)
			{
				await HandlePurchaseCompleted(result);
			}
		}

		private async Task HandlePurchaseCompleted(PaymentFlowResult result)
		{
			Log.Info(LogCategory.Feature | LogCategory.Payments, $"PaymentFlow result status {result.Status} after buying lotto premium");
			// Maps each payment outcome to a popup or to the success path; only an
			// already-purchased server error and success can end the flow.
			switch (result.Status)
			{
				case PaymentFlowStatus.FixedLimitsExceeded:
					await _paymentPopups.ShowPaymentsRestrictedPopup(this);
					break;
				case PaymentFlowStatus.TransactionFailed:
					await _paymentPopups.ShowPurchaseFailedPopup(this, "");
					break;
				case PaymentFlowStatus.ServerError:
				{
					// This server error means the bonus was already bought elsewhere, so the
					// controller completes after informing the user.
					if (result.CreateTransactionResult.Error == "MONETIZATION_FEATURE_ALREADY_PURCHASED")
					{
						await ShowYouAlreadyBoughtPopup();
						Complete(LottoBonusResult.Nothing);
					}
					else
					{
						await _paymentPopups.ShowPurchaseFailedPopup(this, "");
					}

					break;
				}
				case PaymentFlowStatus.PurchaseSuccessfully:
					await OnPurchaseSuccess();
					break;
				case PaymentFlowStatus.Failed:
					OnPurchaseFailed(result.Payment);
					break;
			}

			// Completes the in-progress source so that a waiting recovery handler can go on and
			// check _isBought.
			if (IsControllerAlive)
			{
				_isPurchaseInProgressTcs.SetResult();
			}
		}

		/// <summary>
		/// Applies only to a fresh offer. It cancels any running payment and waits until that
		/// purchase has been handled. It runs the success path if the bonus is not yet marked
		/// bought, then awaits Result so the recovery task stays pending until the controller
		/// finishes.
		/// </summary>
		private async Task OnBonusRecovered()
		{
			Log.Info(LogCategory.Payments, "Premium Lotto Bonus recovered");
			if (!IsRestore)
			{
				_cancelPaymentCts.Cancel();
				await _isPurchaseInProgressTcs.Task;

				if (!_isBought && IsControllerAlive)
				{
					await OnPurchaseSuccess();

					if (IsControllerAlive)
					{
						await Result;
					}
				}
			}
		}

		/// <summary>
		/// Started without being awaited from HandlePurchaseCompleted. It completes the controller
		/// only while the purchase is still processing and verification has not failed; otherwise
		/// the offer stays open for another try.
		/// </summary>
		private async void OnPurchaseFailed(IPayment<PaymentExtra> payment)
		{
			Log.Warn(LogCategory.Feature | LogCategory.Payments, "Purchase failed");
			TrackImpressionFailedEvent();
			await _paymentPopups.ChooseAndShowPurchaseFailedPopup(this, payment);

			if (payment.Purchase?.Status == PurchaseStatus.Processing && payment.VerifyStatus != VerifyStatus.Fail)
			{
				Complete(LottoBonusResult.Nothing);
			}
		}

		private async void OnShuffleButtonClicked()
		{
			// With the time-bonuses service the spin happens here rather than in
			// OnPurchaseSuccess, so the result is fetched before the balls are animated.
			if (UseTimeBonusesService)
			{
				await GetSpinResult();

				if (!IsControllerAlive)
				{
					Complete(LottoBonusResult.Nothing);
					return;
				}
			}

			TrackDialogActionEvent(GameFeatureDialogTypes.GrandGold, GameFeatureDialogActionTypes.CollectClick);

			var selectedIndexes = _spinResult.multipliersBonusInfo.selectedIndexes;

			Screen.InitFinishBalls(selectedIndexes, StopToken);
			Screen.Shuffle();

			// Each selected index is converted into a shuffle destination; the animation lands the
			// balls there before the win result appears.
			var destinations = selectedIndexes.Select(i => _indexesConverter.Convert(i)).ToList();

			await Shuffle(new LottoPremiumAnimatorConfiguration(Screen.SphereR), destinations);

			if (IsControllerAlive)
			{
				ShowWinResult();
			}
		}

		private void ShowWinResult()
		{
			TrackImpressionSuccessEvent(IsSuperBall
				? GameFeatureDialogTypes.CollectGrandGold
				: GameFeatureDialogTypes.CollectButtonGrandGold);

			var data = GetWinResultData();

			// Shows the win either as a popup or as panels with the TRS panel prepared; the
			// super-ball flag selects the popup variant.
			if (IsShowResultAsPopup)
			{
				Screen.ShowFinishPopup(data, IsSuperBall);
			}
			else
			{
				PrepareTrsPanel();
				Screen.ShowFinishPanels(data);
			}

			TrackSimpleEvent("LOTTO_BONUS_WELCOME_SCREEN");
		}

		private LottoBonusWinResultData GetWinResultData()
		{
			var bonusInfo = _spinResult.multipliersBonusInfo;
			// The multiplier shown is the sum of the selected balls. Example: multipliers [1, 2,
			// 5, 3, 10] with selected [2, 4] give 15. The amounts come unchanged from the spin
			// result.
			double multiplier = bonusInfo.selectedIndexes.Select(i => bonusInfo.multipliers[i]).Sum();

			return new LottoBonusWinResultData
			{
				BonusValue = _spinResult.bonusValue,
				Multiplier = multiplier,
				MultipliedBonusValue = _spinResult.multipliedBonusValue,
				TrsBonusValue = _spinResult.trsBonusValue,
				LoyaltyPercents = LoyaltyPercents,
				UserLoyaltyStatus = UserLoyaltyStatus,
				IsShareAvailable = IsShareAvailable,
				IsBoosted = IsBonusBoostedBySlotoClub()
			};
		}

		private void OnWinResultViewCloseButtonClicked()
		{
			TrackDialogActionEvent(IsSuperBall
				? GameFeatureDialogTypes.CollectGrandGold
				: GameFeatureDialogTypes.CollectButtonGrandGold, GameFeatureDialogActionTypes.CloseClick);

			// Closing the win view still collects the bonus, only without sharing.
			Finish(isShare: false);
		}

		private void OnWinResultViewCollectButtonClicked(bool isShare)
		{
			TrackDialogActionEvent(IsSuperBall
				? GameFeatureDialogTypes.CollectGrandGold
				: GameFeatureDialogTypes.CollectButtonGrandGold, isShare ? GameFeatureDialogActionTypes.ShareClick : GameFeatureDialogActionTypes.CollectClick);

			Finish(isShare);
		}

		/// <summary>
		/// Collects the bonus, animates the coins to the returned balance, and optionally shares a
		/// super-ball or regular-ball message. Whether collecting succeeds or fails, it closes the
		/// screen and completes; the only early exit is a controller that died during sharing.
		/// </summary>
		private async void Finish(bool isShare)
		{
			var bonus = await CollectBonus();

			if (bonus != null)
			{
				Log.Info(LogCategory.Feature | LogCategory.Api, "Bonus collected");
				BonusValue = bonus.bonusValue.GetValueOrDefault();

				await StartCoinsAnimation(BonusValue, bonus.balance);
				await AllowNotificationsTrigger.CheckTrigger(this, AllowNotificationsSource.LobbyShown);

				// The hide flag is the inverse of the TRS are-you-sure segment.
				Screen.HideWinResultView(!FeatureProvider.IsSegmentIdEnabled(GameFeature.TrsLottoBonusPremiumAreYouSure));

				if (isShare)
				{
					ISharing sharing = IsSuperBall
						? (ISharing)new LottoBonusPremiumSuperBallSharing(_spinResult.multipliedBonusValue, _socialNetworkProfileProvider.FirstName)
						: new LottoBonusPremiumRegularBallSharing(_spinResult.multipliedBonusValue, _socialNetworkProfileProvider.FirstName);

					await _commandProxy.Execute("SM.Sharing", "Share", new ShareParams(sharing,
						ViewContext,
						StopToken,
						RegistrationReminderTriggers.BonusWon));

					if (!IsControllerAlive)
					{
						return;
					}
				}
			}
			else
			{
				Log.Error(LogCategory.Feature | LogCategory.Api, "Failed to collect Bonus");	
			}

			Screen.DoClose(Unit.Nothing);
			Complete(LottoBonusResult.Nothing);
		}

		/// <summary>
		/// Sorts a copy so the caller's list keeps its order, then sums the count largest values;
		/// count must not exceed the number of multipliers.
		/// </summary>
		private static double CalculateMaxMultiplier(List<double> multipliers, int count)
		{
			var sortedMultipliers = multipliers.ToArray();
			Array.Sort(sortedMultipliers);

			double total = 0;

			for (int i = sortedMultipliers.Length - count; i < sortedMultipliers.Length; i++)
			{
				total += sortedMultipliers[i];
			}

			return total;
		}

		/// <summary>
		/// Shown when the server reports the bonus already bought, with the overlay from
		/// OverlayFactory behind it.
		/// </summary>
		private Task ShowYouAlreadyBoughtPopup()
		{
			return this.CreateAndShowPopup<SuccessPaymentPopupResult, AbstractNode>(OverlayFactory, () =>
				UIFactory.CreateAndInitialize<PaymentResultPopup>()
					.AsMediumOops(AppResources.Popups_title_SpaceOopsDots,
						AppResources.Popups_line_YouHaveAlreadyPlayedBounusOnAnotherDevice, AppResources.Popups_btnName_Ok, false));
		}
	}
}
