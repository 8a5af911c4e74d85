/*
 * Runs the gifts popup. It creates the view, loads the player's gifts, bonuses and Lucy gift, and
 * handles the popup's collect, gift-back, collect-all, permission and login actions. Finally it
 * completes with a result listing every coupon and user bonus collected. OnStart must create
 * _popup before anything else, because every loader and handler dereferences it. _giftsModel,
 * _collectData and the two collected lists are shared state that the handlers update across
 * clicks. Most server calls run with the view context locked and an overlay shown. They pass
 * through chained execution strategies that map each failure either to a popup or to a fallback
 * value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using SYDENOR.Common;
using Core.Controllers.Infra.Events;
using SYDENOR.Common.Controllers.Infra.Events.EventTypes;
using SYDENOR.Common.Network;
using SYDENOR.Common.SocialNetwork;
using SYDENOR.Common.Ui.ViewFactory;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ViewContext;
using SYDENOR.Common.Utils;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.API.Infra;
using BRITEVEX.Shared.API.Model.Gifts;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.Assets;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.EmailReminder;
using BRITEVEX.Shared.Friends;
using BRITEVEX.Shared.Gifts;
using BRITEVEX.Shared.Gifts.Controller;
using BRITEVEX.Shared.Gifts.Facade;
using BRITEVEX.Shared.Gifts.Model;
using BRITEVEX.Shared.Gifts.View;
using BRITEVEX.Shared.GoogleAnalytics;
using BRITEVEX.Shared.Logging;
using BRITEVEX.Shared.Loyalty;
using BRITEVEX.Shared.Login;
using BRITEVEX.Shared.Navigation.Events;
using BRITEVEX.Shared.Resources;
using BRITEVEX.Shared.Settings;
using BRITEVEX.Shared.TotalRewardsSocial.Service;
using DynamicConfig;
using LoginMode = BRITEVEX.Shared.Common.Model.LoginMode;
using InvisibleOverlayFactory = BRITEVEX.CommonViews.Overlays.InvisibleOverlayFactory;
using PopupTextDescriptor = BRITEVEX.Shared.Common.PopupTextDescriptor;

namespace BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts
{
	public partial class GiftsPopupController : UIControllerWithResultBase<GiftsControllerResultBase>, ICommandFactoryAware
	{
		private readonly EmailReminderService _emailService;
		private readonly IDynamicConfig _dynamicConfig;

		#region Services / dependencies

		private readonly GamerSettings _gamerSettings;
		private readonly PromoSettings _promoSettings;
		private readonly RenvatraAnalytics _analytics;
		private readonly GameSession _session;
		private readonly ISocialNetwork _socialNetwork;
		private readonly IGiftApi _giftApi;
		private readonly ControllerFactory _controllerContext;
		private readonly ICommandFactory _commandFactory;
		private readonly InvisibleOverlayFactory _invisibleOverlayFactory;
		private readonly GiftManager _giftManager;
		private readonly ExecutionStrategies _executionStrategies;
		private readonly LoyaltyService _loyaltyService;
		private readonly INetworkConnectionManager _connectionManager;

		#endregion

		#region Sub-controllers

		private UserBonusController _userBonusController;

		#endregion

		#region UI model

		/// <summary>
		/// Assigned only in InitializePopup, and only when creation completes; if it stays null,
		/// OnStart ends with an error result before any handler can run.
		/// </summary>
		private GiftPopup _popup;
		/// <summary>
		/// Stays null for standalone users and until LoadAsync succeeds, which is why
		/// DisableCollectAllIfNeeded and OpenSendGift test it.
		/// </summary>
		private GiftListItemModel[] _giftsModel;
		private UserBonusItemModel[] _bonusesModel;
		/// <summary>
		/// Set from the loaded gifts, then replaced by later collect responses only when they carry
		/// non-null collect data.
		/// </summary>
		private CollectData _collectData;

		#endregion

		#region State

		/// <summary>
		/// Written at the end of LoadAsync; it is false before that and on the standalone path,
		/// where LoadAsync never runs.
		/// </summary>
		private bool _hasFriendsPermission;
		private bool _lucyGiftCollected;
		private FbDialogTypes _eventStreamDialogType;

		/// <summary>
		/// Accumulates coupons from both single collects and collect-all; OnComplete copies it into
		/// the final result.
		/// </summary>
		private readonly List<Coupon> _collectedGifts = new List<Coupon>();
		private readonly List<UserBonusItemModel> _collectedUserBonuses = new List<UserBonusItemModel>();
		private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("GiftsPopupController");

		#endregion

		#region CollectAll state 

		private bool IsCollectAllEnabled
		{
			get { return _session.LoginMode == LoginMode.Registered && _session.IsFeatureEnabled(GameFeature.GiftsCollectAll); }
		}

		/// <summary>
		/// Low tier means the social status is at or below the configured threshold; with
		/// "collect_all:tier" set to 2, a status of 2 is low tier and 3 is not.
		/// </summary>
		private bool IsLowTier
		{
			get { return (int) _loyaltyService.SocialStatus <= _dynamicConfig.Get<int>("collect_all:tier"); }
		}

		/// <summary>
		/// Picks the title/body text pair by tier and subscribes the click handler; the handler
		/// manages its own resubscription afterwards.
		/// </summary>
		private void InitializeCollectAll()
		{
			string titleKey;
			string bodyKey;
			if (IsLowTier)
			{
				titleKey = "collect_all:promotion_area_near_collect_all_title_line";
				bodyKey = "collect_all:promotion_area_near_collect_all_body_line";
			}
			else
			{
				titleKey = "collect_all:promotion_area_near_collect_all_higher_tier_title_line";
				bodyKey = "collect_all:promotion_area_near_collect_all_higher_tier_body_line";
			}

			_popup.SetCollectAllDescription(_dynamicConfig.Get<string>(titleKey), _dynamicConfig.Get<string>(bodyKey));
			_popup.CollectAllClicked += PopupOnCollectAllClicked;
		}

		private async void PopupOnCollectAllClicked(bool isLocked)
		{
			// Unsubscribing first means clicks made while a collection is running are ignored; a
			// locked click leaves the handler unsubscribed because the controller completes.
			_popup.CollectAllClicked -= PopupOnCollectAllClicked;
			_analytics.TrackUI("/GCP/collect_all");
			_analytics.LogEvent(() => new GcpDialogCollectAllEvent());

			if (isLocked)
			{
				Complete(new GiftsControllerOpenPpResult());
				return;
			}

			await CollectAllAction();

			// The handler is reattached only if the controller survived the awaited child flow, so
			// a closed controller gets no new subscription.
			if (IsControllerAlive)
			{
				_popup.CollectAllClicked += PopupOnCollectAllClicked;
			}
		}

		private async Task CollectAllAction()
		{
			// Runs the collect-all child controller with the current models; a cancelled flow or a
			// null result leaves all state untouched.
			var collectResult = await this.CreateAndAddController<CollectAllController, CollectAllModel>(_controllerContext, _overlayFactory,
				controller =>
				{
					controller.GiftsModel = _giftsModel;
					controller.CollectData = _collectData;
				});

			if (!collectResult.IsCompleted || collectResult.Result == null)
			{
				return;
			}

			_collectedGifts.AddRange(collectResult.Result.Coupons.Data);
			DisableCollectAllIfNeeded();

			// Lowers the popup's gift counter by the number of coupons returned; for example, 5
			// coupons collected takes 12 down to 7.
			_popup.SubstractGiftsNumber(collectResult.Result.Coupons.Data.Length);
			_popup.Redraw();

			//To make sure and cause there could be a case when no data arrived
			if (!collectResult.Result.Coupons.Data.Any())
			{
				_popup.DisableCollectAll();
			}

			if (collectResult.Result.Coupons.CollectData != null)
			{
				_collectData = collectResult.Result.Coupons.CollectData;
			}

			// Adds the collected rewards to the balance, unlike a single collect, which replaces
			// the balance with the server's value.
			_session.Balance += collectResult.Result.CollectedRewards;

			// Any reward of at least 0.01 opens the send-coins flow in gift-back mode, prompting
			// the player to send gifts back.
			if (collectResult.Result.CollectedRewards >= 0.01)
			{
				OpenSendGift(CouponType.FreeCoins, true);
			}
		}

		private void DisableCollectAllIfNeeded()
		{
			// Does nothing unless collect-all is enabled and the collect data reports it
			// available; _collectData is read only after the enabled check passes.
			if (IsCollectAllEnabled && _collectData.CollectAllAvailable)
			{
				// Counts free-coin gifts not yet collected; for example, 3 uncollected coin gifts
				// and 1 spins gift give 3, and 0 disables the button.
				int iNumber = _giftsModel != null ? _giftsModel.Where(g => g.CouponType == CouponType.FreeCoins && g.CollectedState == FriendGiftCollectState.NotCollected).Count() : 0;
				if (iNumber == 0)
				{
					_popup.DisableCollectAll();
				}
				else
				{
					_popup.SetCollectAllNumber(iNumber);
				}
			}
		}

		private void ShowCollectAllTooltip()
		{
			// The session flag and the stored counter are both set before the tooltip is shown;
			// because the counter must be below 1, a player sees it at most once overall.
			if (IsCollectAllEnabled && !_promoSettings.HasSeenCollectAllTooltipInThisSession && _gamerSettings.TimesSeenCollectAllTooltip < 1)
			{
				_promoSettings.HasSeenCollectAllTooltipInThisSession = true;
				++_gamerSettings.TimesSeenCollectAllTooltip.Value;
				_popup.ShowCollectAllTooltip(_dynamicConfig.Get<string>("collect_all:intro_tooltip_text_title_line"), _dynamicConfig.Get<string>("collect_all:intro_tooltip_text_body_line"));
			}
		}

		#endregion

		//================================================================================
		// Constructor
		//================================================================================

		public GiftsPopupController(RenvatraAnalytics analytics, UIFactory uiFactory, GameSession session, ISocialNetwork socialNetwork,
			IGiftApi giftApi, ControllerFactory controllerContext, ICommandFactory commandFactory, IOverlayFactory overlayFactory, GiftManager giftManager,
			ExecutionStrategies executionStrategies, GamerSettings gamerSettings, LoyaltyService loyaltyService, InvisibleOverlayFactory invisibleOverlayFactory, EmailReminderService emailService, IDynamicConfig dynamicConfig,
			INetworkConnectionManager connectionManager, PromoSettings promoSettings)
			: base(uiFactory, overlayFactory)
		{
			_emailService = emailService;
			_dynamicConfig = dynamicConfig;
			_analytics = analytics;
			_session = session;
			_socialNetwork = socialNetwork;
			_giftApi = giftApi;
			_controllerContext = controllerContext;
			_invisibleOverlayFactory = invisibleOverlayFactory;
			_giftManager = giftManager;
			_executionStrategies = executionStrategies;
			_gamerSettings = gamerSettings;
			_loyaltyService = loyaltyService;
			_connectionManager = connectionManager;
			_promoSettings = promoSettings;

			_commandFactory = commandFactory;
		}

		public override bool HasFastInitialization => true;

		public ICommandFactory CommandFactory
		{
			get { return _commandFactory; }
		}

		protected override void OnInitialize()
		{
			// Builds the user-bonus sub-controller and adds it as a child, so bonus loading and
			// processing run under this controller.
			_userBonusController = _controllerContext.CreateEx<UserBonusController>().Build();
			_userBonusController.SetViewContext(ViewContext);
			AddController(_userBonusController);
		}

		protected override void OnViewContextChanged(IViewContext viewContext)
		{
			// Keeps the sub-controller on the same view context; the null check covers a context
			// change before OnInitialize has created it.
			if(_userBonusController != null)
			{
				_userBonusController.SetViewContext(ViewContext);
			}
		}

		//================================================================================
		// On start popup initialization
		//================================================================================

		#region On start popup initialization

		private async Task<bool> InitializePopup()
		{
			Log.Debug(LogCategory.Feature | LogCategory.Init, "Initialize popup");

			// If remote creation does not complete, this returns false and OnStart completes with
			// an error result instead of showing anything.
			var result = await this.CreateRemote<GiftPopup, GiftsPopupController>(() => _uiFactory.CreateAndInitialize<GiftPopup>(), false);
			if(result.IsCompleted)
			{
				_popup = result.Result;
				_popup.InviteFriendsClicked += OnInviteFriendsClicked;
				_popup.SendFreeCoinsClicked += () => OpenSendGift(CouponType.FreeCoins);
				_popup.SendFreeSpinsClicked += () => OpenSendGift(CouponType.FreeSpins);
				_popup.GiftProcess += OnGiftProcess;
				_popup.LucyGiftProcess += OnLucyGiftProcess;
				_popup.UserBonusProcess += OnUserBonusProcess;
				_popup.ConnectToFacebookClicked += OnConnectToFacebookClicked;
				_popup.ProvidePermissionsClicked += OnProvidePermissionsClicked;
				ApplyTotalRewardsSocialValues();
				InitializeCollectAll();
				// Stores the same dialog type on the popup and in the field that the permission
				// analytics events read later.
				_popup.EventStreamFbType = _eventStreamDialogType = FbDialogTypes.FromGifts;
				// Closing the popup completes the controller with whatever has been collected so
				// far.
				_popup.Close += a => OnComplete();
			}
			return result.IsCompleted;
		}

		private void OnComplete()
		{
			// Converts the lists to arrays, so the result holds a snapshot taken at completion
			// time.
			Complete(new GiftsControllerResult(_collectedGifts.ToArray(), _collectedUserBonuses.ToArray())
			{
				LucyGiftCollected = _lucyGiftCollected
			});
		}
		#endregion

		//================================================================================
		// On start show popup
		//================================================================================

		#region On start show popup

		protected override async void OnStart()
		{
			// Popup creation must come first, because ShowCollectAllTooltip, the loaders and
			// OpenInitialTab all use _popup.
			var result = await InitializePopup();
			if (!result)
			{
				Complete(new GiftsControllerErrorResult());
				return;
			}

			ShowCollectAllTooltip();

			using (_overlayFactory.Show(ViewContext))
			{
				// The Lucy gift is read from the session before loading, so both load paths
				// receive the same model, or null when the gift isn't ready.
				var lucyGift = GetLucyGift();

				_bonusesModel = await _userBonusController.LoadUserBonuses();

				// Registered users load their gifts from the server; other users get only a
				// connectivity check and the standalone view.
				if (_session.LoginMode == LoginMode.Registered)
				{
					await LoadAsync(lucyGift);
				}
				else
				{
					await LoadSaAsync(lucyGift);
				}
			}

			OpenInitialTab();
			// Shows the popup with a fade only after loading has finished and the overlay has been
			// released.
			await ViewContext.Show(_popup, StopToken, new FadeShowingBeahaviour());
		}

		protected override void OnStop()
		{
			// _popup is null when initialization failed; when it exists, the close event is logged
			// before it is disposed.
			if (_popup != null)
			{
				_popup.LogEventBeforeClose();
				_popup.Dispose();
			}
		}

		protected override void OnDispose()
		{

		}

		#endregion

		//================================================================================
		// On popup events
		//================================================================================

		#region On popup events

		private async void OnProvidePermissionsClicked()
		{
			// Asks the social network for the friends permission, retrying while offline with
			// false as the fallback. On success it refreshes user info, reloads the popup, loads
			// the gifts again and switches to the send tab.
			_analytics.TrackUI("/GCP/FB-20-Popup/next-button/");
			_analytics.LogEvent(() => new PreLoginFbDialogActionCompleted(_eventStreamDialogType));

			// The invisible overlay blocks input on the locked context while the permission dialog
			// is in progress.
			using (var lockedContext = await ViewContext.Lock())
			using (_invisibleOverlayFactory.Show(lockedContext))
			{
				var result = await Exec.AsyncBlock(() => _socialNetwork.AquirePermission("send gift", SocialNetworkPermission.Friends))
					.With(func => _executionStrategies.RetryIfNoInternetWithPopup(func, lockedContext, false, StopToken))
					.Build();

				if (result)
				{
					Log.Info(LogCategory.Feature | LogCategory.Event, "Aquired Friends permission successfully");
					_commandFactory.Get<UpdateUserInfoCommand>().Execute();
					_popup.Reload();

					var lucyGift = GetLucyGift();
					await LoadAsync(lucyGift);

					_popup.ShowSend();
				}
			}
		}

		private async void OnLucyGiftProcess(LucyGiftModel lucyGift, Action callback)
		{
			Log.Info(LogCategory.Feature | LogCategory.Event, "Collect Lucy gift");

			bool alreadyCollected = false;

			// The overlay and lock cover only the server call and its error popups; the email
			// reminder below runs after they are released.
			using (var lockedContext = await ViewContext.Lock())
			{
				using(_overlayFactory.Show(lockedContext))
				{

					// Error code 301 is handled as already collected: the model is marked
					// collected, a popup is shown and the callback runs. Other recoverable errors
					// show a generic popup, and the response stays null.
					LucyGiftCollectResponse response = await Exec.AsyncBlock(() => _giftApi.CollectLucyGift())
						.With(func => _executionStrategies.RetryIfNoInternetWithPopup(func, lockedContext, null, StopToken))
						.With(func => _executionStrategies.ExecuteOnException(func,
							async () =>
							{
								lucyGift.IsCollected = true;
								alreadyCollected = true;
								await ShowAlreadyCollectedPopup(lockedContext);
								callback();
							},
							(ApiResponseException ex) => ex.ErrorCode == 301,
							null))
						.With(func => _executionStrategies.ExecuteOnRecoverableException(func, ShowErrorPopup, null))
						.Build();

					if (response != null)
					{
						lucyGift.IsCollected = true;
						_lucyGiftCollected = true;
						// Records the collect time as Unix time built from local DateTime.Now and
						// replaces the balance with the value returned by the server.
						_session.UserInfo.lucy_last_ts = Evtero.Ext.DateTimeExtensions.ToUnixTime(DateTime.Now);
						_session.Balance = response.balance;
						callback();
						_popup.SubstractGiftsNumber(1);
						_gamerSettings.CollectedLucyBonuses.Value++;
					}
				}
			}

			// The reminder check runs whether the collect succeeded, failed or was already
			// collected.
			var shouldShowEmailReminder = await _emailService.ShouldShowAterLucy();
			if (shouldShowEmailReminder)
			{
				await this.CreateAndAddController<EmailReminderPopupController, Unit>(_controllerContext, _overlayFactory);
			}

			// For a registered player without the friends permission, a fresh Lucy collect closes
			// the popup; the already-collected case keeps it open.
			if (_session.LoginMode == LoginMode.Registered && !_hasFriendsPermission && !alreadyCollected)
			{
				OnComplete();
			}
		}

		private async void OnConnectToFacebookClicked()
		{
			Log.Info(LogCategory.Feature | LogCategory.Social | LogCategory.Event, "Connect to Facebook");

			// Runs social login with the standalone account details and the source tag "gifts".
			var result = await this.CreateAndAddController<SocialNetworkLoginController, SocialNetworkUserInfo>(_controllerContext, _overlayFactory,
				controller =>
				{
					controller.StandaloneAccountInfo = new AccountInfo(_session.Session, _session.UserInfo);
					controller.Source = "gifts";
				});

			// Only a completed login with a non-null user bubbles a LoginEvent upward; a cancelled
			// login does nothing.
			if (result.IsCompleted && result.Result != null)
			{
				_analytics.TrackUI("/fconnect/from-gifts/");
				DispatchBubblingEvent(new LoginEvent(result.Result));
			}
		}

		private async void OnGiftProcess(GiftListItemModel gift, GiftButtonRole processType, Action callback)
		{
			using (var lockedContext = await ViewContext.Lock())
			using (_overlayFactory.Show(lockedContext))
			{
				switch (processType)
				{
					case GiftButtonRole.Collect:
						_analytics.TrackUI("/free-gifts/collect-gift/collect-only-button/");
						break;
					case GiftButtonRole.GiftBack:
						_analytics.TrackUI("/free-gifts/collect-gift/gift-back-button/");
						break;
				}
				Log.Info(LogCategory.Feature | LogCategory.Event, $"Gift {processType} button clicked");

				// processType is tested as flags, so a single click can do both; gift back runs
				// first, and a failed send returns before collecting.
				if ((processType & GiftButtonRole.GiftBack) == GiftButtonRole.GiftBack)
				{
					var result = await Exec.AsyncBlock(async () =>
						{
							await _giftManager.GiftBack(gift.CouponType, gift.SenderId);

							// The assignment updates the model's send state and also serves as the
							// block's successful return value.
							return gift.SendState = FriendGiftSendState.SendingFinishedSuccessfuly;
						})
						.With(func => _executionStrategies.RetryIfNoInternetWithPopup(func, lockedContext, FriendGiftSendState.SendingFailed, StopToken))
						.With(func => _executionStrategies.ExecuteOnException(func,
							() => ShowSendLimitPopup(lockedContext),
							(ApiResponseException ex) => ServerErrorRegistry.IsCouponSendLimitExceeded(ex.ErrorCode),
							FriendGiftSendState.NotSent))
						.With(func => _executionStrategies.ReturnOnRecoverableException(func, FriendGiftSendState.SendingFailed))
						.Build();

					// Offline and recoverable errors fall back to SendingFailed and stop here. A
					// send-limit error shows its popup and yields NotSent, which still runs the
					// callback and continues to collect.
					if (result == FriendGiftSendState.SendingFailed)
					{
						Log.Warn(LogCategory.Feature | LogCategory.Event, "Failed sending Gift back ");
						return;
					}
					else
					{
						callback();
					}
				}

				if ((processType & GiftButtonRole.Collect) == GiftButtonRole.Collect)
				{
					var shouldClose = false;

					// The strategies map each failure to an outcome. A non-local
					// NoResponseException flags the popup to close after a generic error.
					// Already-collected marks the gift collected. Limit, expired, maintenance and
					// could-not-collect codes show their popups. Error code -11 retries behind a
					// generic popup. Any other recoverable error shows the "unable to collect"
					// popup. Every fallback is null.
					var result = await Exec.AsyncBlock(() => _giftManager.CollectGift(gift.RawCoupon.couponToken))
						.With(func => _executionStrategies.ExecuteOnException(func,
							async () =>
							{
								shouldClose = true;
								await ShowGenericErrorPopup(lockedContext);
							},
							(NoResponseException ex) => !ex.IsLocal,
							null))
						.With(func => _executionStrategies.RetryIfNoInternetWithPopup(func, lockedContext, null, StopToken))
						.With(func => _executionStrategies.ExecuteOnException(func,
							async () =>
							{
								await ShowAlreadyCollectedPopup(lockedContext);
								gift.CollectedState = FriendGiftCollectState.Collected;
								_popup.SubstractGiftsNumber(1);
								callback();
							},
							(ApiResponseException ex) => ServerErrorRegistry.IsCouponAlreadyCollectedError(ex.ErrorCode),
							null))
						.With(func => _executionStrategies.ExecuteOnException(func,
							() => ShowCollectLimitPopup(lockedContext),
							(ApiResponseException ex) => ServerErrorRegistry.IsCouponCollectLimitExceeded(ex.ErrorCode),
							null))
						.With(func => _executionStrategies.ExecuteOnException(func,
							() => ShowCouponExpired(lockedContext),
							(ApiResponseException ex) => ServerErrorRegistry.IsCouponExpired(ex.ErrorCode),
							null))
						.With(func => _executionStrategies.ExecuteOnException(func,
							() => ShowMaintanancePopup(lockedContext),
							(ApiResponseException ex) => ServerErrorRegistry.IsCouponServerUnderMaintenance(ex.ErrorCode),
							null))
						.With(func => _executionStrategies.ExecuteOnException(func,
							() => ShowGiftCouldNotBeCollectedPopup(lockedContext),
							(ApiResponseException ex) => ServerErrorRegistry.IsGiftCouldNotBeCollectedError(ex.ErrorCode),
							null))
						.With(func => _executionStrategies.RetryWithPopupOn(func, lockedContext, GenericErrorPopup, null, StopToken,
							(ApiResponseException ex) => ex.ErrorCode == -11))
						.With(func => _executionStrategies.ShowErrorPopupOnRecoverableException(func, lockedContext, null,
							new PopupTextDescriptor(AppResources.Popups_title_OopsEMark, AppResources.Popups_line_WeUnableCollectGift + "\r\n" + AppResources.Popups_line_PleaseTryAgainLater, AppResources.Popups_btnName_Ok),
							CancellationToken.None))
						.Build();

					// Closing waits until the whole chain has finished, so the error popup shown
					// above is dismissed first.
					if (shouldClose)
					{
						_popup.DoClose(Unit.Nothing);
					}

					if (result != null)
					{
						// Item1 holds the gain response for the collected coupon; Item2 may carry
						// updated collect data, even when Item1 is null.
						if (result.Item1 != null)
						{
							_collectedGifts.Add(gift.RawCoupon);

							// Coins replace the balance, while spins and player tokens complete
							// the controller at once through OnCollectSpins.
							switch (gift.CouponType)
							{
								case CouponType.FreeCoins:
									OnCollectCoins(gift, result.Item1);
									break;
								case CouponType.FreeSpins:
								case CouponType.FreePlayersToken:
									OnCollectSpins(gift, result.Item1);
									break;
							}

							gift.CollectedState = FriendGiftCollectState.Collected;
							_popup.SubstractGiftsNumber(1);
							callback();

						}

						if (result.Item2 != null && result.Item2.CollectData != null)
						{
							_collectData = result.Item2.CollectData;
						}
					}

					// Recounts after every collect attempt, including failures, so the collect-all
					// number stays in step with the list.
					DisableCollectAllIfNeeded();
				}
			}
		}

		private void OnUserBonusProcess(UserBonusItemModel userBonusItemModel, Action callback)
		{
			// The sub-controller receives the shared bonus list and adds to it; the counter drops
			// as soon as this call returns.
			_userBonusController.OnUserBonusProcess(userBonusItemModel, callback, _collectedUserBonuses);
			_popup.SubstractGiftsNumber(1);
		}

		private void OnCollectSpins(GiftListItemModel gift, GainResponse response)
		{
			// Completing here hands the collected spins or player tokens to the caller by closing
			// the controller.
			OnComplete();
		}

		private void OnCollectCoins(GiftListItemModel gift, GainResponse response)
		{
			_session.Balance = response.balance;
		}

		#endregion

		//================================================================================
		// Errors
		//================================================================================

		#region Errors

		private Popup<Unit> GenericErrorPopup()
		{
			// Used as the popup factory for the -11 retry and by ShowGenericErrorPopup.
			return _uiFactory.CreateAndInitialize<GenericErrorPopup>()
				.WithText(new PopupTextDescriptor(AppResources.Popups_title_OopsEMark, AppResources.Popups_message_AnErrorOccured, AppResources.Popups_line_TryAgain_upper));
		}

		private Task ShowGenericErrorPopup(IViewContext viewContext)
		{
			return this.CreateAndShowPopup(_overlayFactory, GenericErrorPopup, viewContext);
		}

		private Task ShowMaintanancePopup(IViewContext viewContext)
		{
			return this.CreateAndShowPopup(_overlayFactory, () => _uiFactory.CreateAndInitialize<MaintenanceWithTitlePopup>()
				.WithText(AppResources.Popups_message_WeAreWorking), viewContext);
		}

		private Task ShowCouponExpired(IViewContext viewContext)
		{
			return this.CreateAndShowPopup(_overlayFactory,
				() => _uiFactory.CreateAndInitialize<GenericErrorPopup>()
					.WithText(new PopupTextDescriptor(AppResources.Popups_title_SorryEMark, AppResources.Popups_line_GiftAlreadyExpired, AppResources.Popups_btnName_Ok)),
				viewContext);
		}

		private Task ShowGiftCouldNotBeCollectedPopup(IViewContext viewContext)
		{
			return this.CreateAndShowPopup(_overlayFactory, () => _uiFactory.CreateAndInitialize<GenericErrorPopup>()
				.WithText(new PopupTextDescriptor(AppResources.Popups_title_SorryEMark, AppResources.Popups_line_GiftCouldNotBeCollected, AppResources.Popups_btnName_Ok)),
				viewContext);
		}

		private Task ShowErrorPopup()
		{
			// Unlike the other helpers, this one passes no view context; it is the popup shown for
			// recoverable Lucy gift errors.
			return this.CreateAndShowPopup(_overlayFactory, () => _uiFactory.CreateAndInitialize<GenericErrorPopup>());
		}

		private Task ShowAlreadyCollectedPopup(IViewContext viewContext)
		{
			return this.CreateAndShowPopup(_overlayFactory, () => _uiFactory.CreateAndInitialize<AlreadyCollectedPopup>(), viewContext);
		}

		private Task ShowCollectLimitPopup(IViewContext viewContext)
		{
			// The collect-limit and send-limit popups share one class and differ only in the
			// configuring call.
			return this.CreateAndShowPopup(_overlayFactory, () => _uiFactory.CreateAndInitialize<CollectLimitPopup>().CollectLimit(), viewContext);
		}

		private Task ShowSendLimitPopup(IViewContext viewContext)
		{
			return this.CreateAndShowPopup(_overlayFactory, () => _uiFactory.CreateAndInitialize<CollectLimitPopup>().SendLimit(), viewContext);
		}

		#endregion

		//================================================================================
		// Gifts popup mode: provide permissions
		//================================================================================

		#region Gifts popup mode

		public TrsService TrsService { get; set; }
		/// <summary>
		/// This injected property is separate from the _loyaltyService field; both TrsService and
		/// it are read in InitializePopup, so they must be set before OnStart.
		/// </summary>
		public LoyaltyService LoyaltyService { get; set; }

		public void ApplyTotalRewardsSocialValues()
		{
			// Values are applied only when the service is enabled, and are marked as in
			// maintenance if either service reports maintenance.
			if (TrsService.Enabled)
			{
				_popup.ApplyTotalRewardsSocialValues(
					LoyaltyService.SocialStatus,
					LoyaltyService.GetBenefitRealValue(LoyaltyBenefit.FreeCoinsInCouponsCollected),
					TrsService.IsMaintenance || LoyaltyService.IsMaintenance
				);
			}
		}

		private async void OpenSendGift(CouponType type, bool giftBack = false)
		{
			// The child controller returns the ids of the players who received the gift; gift-back
			// mode sets both ForTrigger and GiftBack.
			var operation = await this.CreateAndAddController<SendGiftController, String[]>(_controllerContext, _overlayFactory, controller =>
			{
				controller.GiftType = type;
				controller.ForTrigger = giftBack;
				controller.GiftBack = giftBack;
			});

			if (operation.IsCompleted)
			{
				if (_giftsModel != null)
				{
					// Joins gifts to the returned ids by sender; for example, result ["a"] with
					// two gifts from "a" marks both as SentToday.
					foreach (var g in _giftsModel.Join(operation.Result, g => g.SenderId, id => id, (g, id) => g))
					{
						g.SendState = FriendGiftSendState.SentToday;
					}

					_popup.Redraw();
				}
			}
		}

		private async void OnInviteFriendsClicked()
		{
			// The invite result is awaited but not used.
			await this.CreateAndAddController<InviteFriendsPopupController, String[]>(_controllerContext, _overlayFactory);
		}

		#endregion

		//================================================================================
		// Model
		//================================================================================

		#region Model

		private async Task LoadSaAsync(LucyGiftModel lucyGift)
		{
			var result = await Exec.AsyncBlock<bool>(() =>
			{
				// Throws a local NoResponseException when there is no connection, so the retry
				// strategy shows its offline popup; giving up yields false.
				if (_connectionManager.ConnectionType == NetworkConnection.None)
				{
					Log.Warn(LogCategory.Feature, "Can't open gift popup for SA user");
					throw new NoResponseException("Can't open gift popup for SA user", true);
				}

				return Task.FromResult(true);
			})
				.With(func => _executionStrategies.RetryIfNoInternetWithPopup(func, ViewContext, false, StopToken))
				.Build();

			// False leads to an error result; true shows the standalone view, passing true where
			// the no-permission path in LoadAsync passes false.
			if (result)
			{
				await _popup.ShowStandaloneOrNoPermissionGift(_bonusesModel, lucyGift, true);
			}
			else
			{
				Complete(new GiftsControllerErrorResult());
			}
		}

		private async Task LoadAsync(LucyGiftModel lucyGift)
		{
			// Every path yields the same anonymous shape. Offline and other recoverable errors
			// give null gifts with permission true, which becomes an error result. A NoPermission
			// SocialNetworkException gives permission false, which shows the no-permission view.
			var result = await Exec.AsyncBlock(async () => new { Gifts = await LoadGiftsUnsafe(), HasPermissions = true })
				.With(func => _executionStrategies.RetryIfNoInternetWithPopup(func, ViewContext, new { Gifts = default(CouponData<GiftListItemModel[]>), HasPermissions = true }, StopToken))
				.With(func => _executionStrategies.ReturnOnException(func, new { Gifts = default(CouponData<GiftListItemModel[]>), HasPermissions = false }, ex => ex is SocialNetworkException && ((SocialNetworkException) ex).ErrorType == SocialErrorType.NoPermission))
				.With(func => _executionStrategies.ReturnOnRecoverableException(func, new { Gifts = default(CouponData<GiftListItemModel[]>), HasPermissions = true }))
				.Build();

			if (result.HasPermissions)
			{
				if (result.Gifts != null)
				{
					_giftsModel = result.Gifts.Data;
					_collectData = result.Gifts.CollectData;
					// Passes the enabled flag and the negation of CollectAllAvailable before
					// counting the collectable coins.
					_popup.Configure(IsCollectAllEnabled, !_collectData.CollectAllAvailable);

					DisableCollectAllIfNeeded();

					Log.Info(LogCategory.Feature | LogCategory.Api, $"Gifts (count: {_giftsModel.Length}) loaded succeesfully");

					await _popup.ShowNormalGifts(_giftsModel, _bonusesModel, lucyGift);
				}
				else
				{
					Log.Warn(LogCategory.Feature | LogCategory.Api, "Failed to load gifts");
					Complete(new GiftsControllerErrorResult());
				}
			}
			else
			{
				_analytics.LogEvent(() => new PreLoginFbDialogImpressionSuccess(_eventStreamDialogType));
				await _popup.ShowStandaloneOrNoPermissionGift(_bonusesModel, lucyGift, false);
			}

			_hasFriendsPermission = result.HasPermissions;
		}

		private async Task<CouponData<GiftListItemModel[]>> LoadGiftsUnsafe()
		{
			Log.Info(LogCategory.Feature | LogCategory.Api, "Loading gifts...");

			// All three requests start before any of them is awaited, so they run concurrently;
			// ConfigureAwait(false) lets the continuations resume off the original context.
			var gifts = _giftApi.GetGifts().ConfigureAwait(false);
			var todayReceiversTask = _giftApi.GetTodayReceivers().ConfigureAwait(false);
			var fbFriendsTask = _socialNetwork.GetFriends(SocialNetworkFriend.Kind.App).ConfigureAwait(false);

			var response = await gifts;
			// A null list of today's receivers is treated as empty, so every sender is then a
			// candidate for NotSent.
			var todayReceivers = await todayReceiversTask ?? new string[0];
			// Friend names are keyed by social id for the sender lookup below.
			var fbFriends = (await fbFriendsTask).ToDictionary(f => f.Id, f => f.FullName);

			if (response.Data == null)
			{
				// A response with no data still returns its collect data, with an empty gift list.
				return new CouponData<GiftListItemModel[]>(new GiftListItemModel[0], response.CollectData);
			}

			// Orders newest first, breaking ties by the higher couponId. The sender name comes
			// from the friend list, falling back to the trimmed first and last names. A gift is
			// NotSent only if the manager allows sending and the sender is not among today's
			// receivers.
			var giftsModelArr = response.Data
				.Where(IsSupported)
				.OrderByDescending(c => c.createdTs)
				.ThenByDescending(c => c.couponId)
				.Select(c => new GiftListItemModel(_socialNetwork.GetUserAvatarUriDelegate)
				{
					RawCoupon = c,
					SenderId = c.senderSnId,
					SenderName = fbFriends.GetWithDefault(c.senderSnId, null) ?? c.senderFirstName.Trim() + " " + c.senderLastName.Trim(),
					CouponType = (CouponType) c.giftTypeId,
					CollectedState = FriendGiftCollectState.NotCollected,
					SendState = _giftManager.CanSendGiftTo(c.senderSnId) && !todayReceivers.Contains(c.senderSnId) ? FriendGiftSendState.NotSent : FriendGiftSendState.SentToday,
					CoinsAmount = _session.UserInfo.coin_gift_amount
				}).ToArray();

			return new CouponData<GiftListItemModel[]>(giftsModelArr, response.CollectData);
		}

		private static bool IsSupported(Coupon coupon)
		{
			// Only coupons with giftTypeId 1, 2 or 3 are kept in the list.
			return coupon.giftTypeId == 1 || coupon.giftTypeId == 3 || coupon.giftTypeId == 2;
		}

		private LucyGiftModel GetLucyGift()
		{
			// Returns null when the session says the gift isn't ready. Standalone players get the
			// special variant with the session's coin amount.
			if (_session.UserInfo.IsLucyGiftReady)
			{
				return new LucyGiftModel
				{
					IsSpecial = _session.LoginMode == LoginMode.StandAlone,
					AmountInCoins = _session.UserInfo.lucy_gift_amount
				};
			}
			return null;
		}
		#endregion

	}
}
