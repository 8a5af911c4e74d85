/*
 * Drives the promotional tooltips and share windows on the lobby's bottom panel. OnStart takes the
 * panel from the parent BottomPanelController and decides whether sharing from the UI is allowed.
 * It then runs Setup to record which gift, Tournamania and special-bonus promotions are active,
 * and subscribes to panel and bonus-controller events; OnStop removes the same handlers.
 * ShowTooltips shows each tooltip at most once, using flags kept in PromoSettings and
 * BoostersService. Share handlers hide the panel and either share through GiftSharingManager in
 * Facebook mode or open a registration reminder in GameCenter mode, and TrackUI logs impressions
 * and shares to analytics.
 */
using System;
using Evtero;
using SYDENOR.Common.Controllers;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Diagnostics;
using SYDENOR.Common.SocialNetwork;
using BRITEVEX.Arena.Arena.Arena;
using BRITEVEX.Arena.UI.Navs.LobbyNav.NotificationEngines.PromoPopups.Controllers;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.Audio;
using BRITEVEX.Shared.Boosters;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Common.Views.Overlays.Disposable;
using BRITEVEX.Shared.Common.Views.Overlays.OverlayCloseBehaviors;
using BRITEVEX.Shared.Common.Views.Overlays.TrackStateTransitions;
using BRITEVEX.Shared.Crossplatform;
using BRITEVEX.Shared.Gifts.Facade;
using BRITEVEX.Shared.Gifts.Model.Sharings;
using BRITEVEX.Shared.RegistrationReminders;
using BRITEVEX.Shared.RegistrationReminders.Views;
using BRITEVEX.Shared.Resources;
using BRITEVEX.Shared.Settings;
using mp = BRITEVEX.Shared.API.Model.Lobby.Promotions;

namespace BRITEVEX.Arena.Panels.Promotion
{
	public class BottomPanelPromotionController : ControllerBase
	{
		#region Construct

		public BottomPanelPromotionController(
			GameSession gameSession,
			GiftSharingManager giftSharingManager,
			RenvatraAnalytics analytics,
			ControllerFactory controllerContext,
			IOverlayFactory overlayFactory,
			PromoSettings promoSettings,
			ISocialNetwork socialNetwork,
			BoostersService boostersService)
		{
			_gameSession = gameSession;
			_giftSharingManager = giftSharingManager;
			_analytics = analytics;
			_controllerContext = controllerContext;
			_overlayFactory = overlayFactory;
			_promoSettings = promoSettings;
			_socialNetwork = socialNetwork;
			_boostersService = boostersService;
		}

		#endregion

		#region Fields

		private readonly ControllerFactory _controllerContext;
		private readonly IOverlayFactory _overlayFactory;
		private readonly GiftSharingManager _giftSharingManager;
		private readonly RenvatraAnalytics _analytics;
		private readonly ISocialNetwork _socialNetwork;
		private readonly BoostersService _boostersService;
		private readonly GameSession _gameSession;
		private readonly PromoSettings _promoSettings;
		/// <summary>
		/// Set from outside before ShowTooltips runs; the hourly-bonus info tooltip is shown from
		/// ShowTooltips only when this is ArenaNavigationSource.Login.
		/// </summary>
		public ArenaNavigationSource NavigatedFrom;

		/// <summary>
		/// Special bonus promotion chosen by SetupSpecialBonus; when the chosen option is a
		/// feature, it goes to _promoBonusFeature instead and this stays unassigned.
		/// </summary>
		private mp::GamePromotion _promoBonus;
		/// <summary>
		/// Gift promotion chosen by SetupGifts; it selects the Jumbo window text in
		/// ShowJumboPromoTooltip and the share payload in OnJumboShareBtnClicked.
		/// </summary>
		private mp::GamePromotion _promoGifts;
		private GameFeature _promoBonusFeature;
		private bool _promoTournamania;
		/// <summary>
		/// True when the current login mode may publish; combined with each promotion's "already
		/// shared" flag to decide whether a share button is enabled.
		/// </summary>
		private bool _isShareFromUIEnabled;

		private UI.BottomPanel _panel;

		private BottomPanelController _bottomPanelController;

		/// <summary>
		/// True while a bonanza tooltip shown by ShowBonanzaToolptip occupies the panel;
		/// ShowHrInfoTooltip returns early while it is set, and a cancelled touch hook clears it.
		/// </summary>
		private bool _isBonanzaToolptipVisible;

		#endregion

		// Methods

		public void ShowTooltips()
		{
			// The Tournamania window appears once per session: the flag is set before showing, so
			// later calls, such as from BoostMeVisualStateChanged, fall to the default window.
			if (_promoTournamania && !_promoSettings.HasSeenPromoTournamaniaInThisSession)
			{
				_promoSettings.HasSeenPromoTournamaniaInThisSession = true;

				_panel.ShowSpeciailWindow(_isShareFromUIEnabled);

				TrackUI(mp::GamePromotion.Tournamania, true);
			}
			else
			{
				_panel.SpeciailWindow_Default();
			}

			// Order matters: ShowBonanzaToolptip must run before the hourly-bonus block below,
			// because it sets _isBonanzaToolptipVisible, which makes ShowHrInfoTooltip skip its
			// tooltip.
			ShowJumboPromoTooltip();

			ShowBonanzaToolptip();

			// Either field being set by SetupSpecialBonus means a special bonus is active; the
			// tooltip then also needs the bonus model not ready, no earlier showing this session,
			// and arrival from login.
			if (_promoBonus != mp::GamePromotion.Null
				|| _promoBonusFeature != GameFeature.Null)
			{
				if (!_gameSession.BonusModel.IsReady && !_promoSettings.HasSeenPromoBonusInThisSession
					&& NavigatedFrom == ArenaNavigationSource.Login)
				{
					_promoSettings.HasSeenPromoBonusInThisSession = true;
					ShowHrInfoTooltip();
				}
			}

			_panel.RunTimer();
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
			// Parent must be a BottomPanelController, because the cast throws otherwise, and every
			// other method relies on _panel set here.
			_bottomPanelController = (BottomPanelController)Parent;
			_panel = _bottomPanelController.Panel;

			_isShareFromUIEnabled = false;
			// Sharing from the UI requires the Social promotion. Social network login asks the
			// network for publishing permission, standalone login always allows it, and every
			// other login mode leaves it false.
			if (_gameSession.Promotions.IsEnabled(mp::GamePromotion.Social))
			{
				switch (_gameSession.LoginMode)
				{
					case LoginMode.SocialNetwork:
						// OnStart is async void, so Setup and the event subscriptions below run
						// only after this permission query completes.
						_isShareFromUIEnabled = await _socialNetwork.HasPermission(SocialNetworkPermission.Publishing);
						break;
					case LoginMode.Standalone:
						_isShareFromUIEnabled = true;
						break;
				}
			}

			Setup();

			// Each handler added here is removed in OnStop, so the two lists must stay matched.
			_panel.HrPowerBtnClicked += OnHrPowerBtnClicked;
			_panel.OnHrTooltipInfoShareBtnClicked += OnHrTooltipInfoShareBtnClicked;
			_panel.OnJumboWindowShareBtnClicked += OnJumboShareBtnClicked;
			_panel.OnSpeciailWindowShareBtnClicked += OnSpeciailWindowShareBtnClicked;
			_panel.OnTwoWhiteWedgesTooltipShareClicked += OnTwoWhiteWedgesTooltipShareClicked;
			_panel.HourlyBonusAnimationFinished += PanelOnHourlyBonusAnimationFinished;
			_panel.TouchHookCancelled += PanelOnTouchHookCancelled;
			_bottomPanelController.BonusController.BoostMeVisualStateChanged += BonusControllerOnBoostMeVisualStateChanged;
			_bottomPanelController.BonusController.ShowBonanzaTooltip += BonusControllerOnShowBonanzaTooltip;
		}

		protected override void OnStop()
		{
			_panel.HrPowerBtnClicked -= OnHrPowerBtnClicked;
			_panel.OnHrTooltipInfoShareBtnClicked -= OnHrTooltipInfoShareBtnClicked;
			_panel.OnJumboWindowShareBtnClicked -= OnJumboShareBtnClicked;
			_panel.OnSpeciailWindowShareBtnClicked -= OnSpeciailWindowShareBtnClicked;
			_panel.OnTwoWhiteWedgesTooltipShareClicked -= OnTwoWhiteWedgesTooltipShareClicked;
			_panel.HourlyBonusAnimationFinished -= PanelOnHourlyBonusAnimationFinished;
			_panel.TouchHookCancelled -= PanelOnTouchHookCancelled;
			_bottomPanelController.BonusController.BoostMeVisualStateChanged -= BonusControllerOnBoostMeVisualStateChanged;
			_bottomPanelController.BonusController.ShowBonanzaTooltip -= BonusControllerOnShowBonanzaTooltip;
		}

		protected override void OnDispose()
		{

		}

		private void Setup()
		{
			SetupGifts();
			SetupTournamania();
			SetupSpecialBonus();
		}

		private void ShowJumboPromoTooltip()
		{
			// The flag is set before the switch, so it is consumed even when _promoGifts matches
			// none of the cases and nothing is shown.
			if (!_promoSettings.HasSeenPromoGiftsInThisSession)
			{
				_promoSettings.HasSeenPromoGiftsInThisSession = true;

				Action<mp::GamePromotion, bool, string> showAndTrack = (promoType, isShareBtnEnabel, text) =>
				{
					// The share button is enabled only when this promotion hasn't been shared and
					// UI sharing is allowed. For example, after a Jumbo coins share
					// IsPromoJumboCoinsShared is true, and the window appears without the button.
					_panel.ShowJumboWindow(!isShareBtnEnabel && _isShareFromUIEnabled, text);
					TrackUI(promoType, true);
				};

				// Each case shows two resource lines joined by a CRLF line break.
				switch (_promoGifts)
				{
					case mp::GamePromotion.DoubleYourSpinsAndGiveYourFriendsFreeBonusSpins:
						showAndTrack(mp::GamePromotion.DoubleYourSpinsAndGiveYourFriendsFreeBonusSpins,
									_promoSettings.IsPromoJumboGiftsShared, AppResources.Bottom_line_DoubleYourBetsOfFreeSpins + "\r\n" + AppResources.Bottom_line_DoubleCoinsGifts);
						break;
					case mp::GamePromotion.DoubledCoinsAndSharedCoinsGifts:
						showAndTrack(mp::GamePromotion.DoubledCoinsAndSharedCoinsGifts,
									_promoSettings.IsPromoJumboCoinsShared, AppResources.Bottom_line_DoubleCoinsGifts + "\r\n" + AppResources.Bottom_line_AreDoubled);
						break;
					case mp::GamePromotion.DoubledSpinsAndSharedSpinsGifts:
						showAndTrack(mp::GamePromotion.DoubledSpinsAndSharedSpinsGifts,
									_promoSettings.IsPromoJumboSpinsShared, AppResources.Bottom_line_DoubleYourBets + "\r\n" + AppResources.Bottom_line_OnSpinsFromFriends);
						break;
					case mp::GamePromotion.CollectAllAndGiveYourFriendsAChance:
						showAndTrack(mp::GamePromotion.CollectAllAndGiveYourFriendsAChance,
									_promoSettings.IsPromoJumboCollectAllShared, AppResources.Bottom_line_CollectAll + "\r\n" + AppResources.Bottom_line_OpenToAll);
						break;
				}
			}
		}

		private void ShowHrInfoTooltip()
		{
			if (_isBonanzaToolptipVisible)
				return;

			// The checks follow the same priority as SetupSpecialBonus, so the tooltip matches the
			// stored special bonus; only the turbo and two-white-wedges variants carry a share
			// button and an impression event.
			if (_gameSession.Promotions.IsEnabled(mp::GamePromotion.DoubleYourBetsAndEarnSpecialTurboBonus))
			{
				_panel.ShowHrTooltipInfo_Turbo(!_promoSettings.IsPromoTurboShared && _isShareFromUIEnabled);
				TrackUI(mp::GamePromotion.DoubleYourBetsAndEarnSpecialTurboBonus, true);
			}
			else if (_gameSession.IsFeatureEnabled(GameFeature.TwoWhiteWedgesPromo))
			{
				_panel.ShowTwoWhiteWedges(!_promoSettings.IsPromoTwoWhiteWedgesShared && _isShareFromUIEnabled);
				TrackUI(mp::GamePromotion.TwoWhiteWedgesPromo, true);
			}
			else if (_gameSession.Promotions.IsEnabled(mp::GamePromotion.QuadrupleYourBets))
				_panel.ShowHrTooltipInfo_X2();
			else if (_gameSession.IsFeatureEnabled(GameFeature.HourlyXWhenShareForMoreMinutes))
				_panel.ShowHrTooltipInfo_ShowElement();
		}

		private void SetupGifts()
		{
			// One of three Jumbo gift promotions enabled for the session is taken. The
			// SeasonalPromo feature is a fallback, mapped to CollectAllAndGiveYourFriendsAChance,
			// used only when none of them is returned.
			var promo = _gameSession.Promotions.GetFirstEnabled(
				mp::GamePromotion.DoubleYourSpinsAndGiveYourFriendsFreeBonusSpins
				, mp::GamePromotion.DoubledCoinsAndSharedCoinsGifts
				, mp::GamePromotion.DoubledSpinsAndSharedSpinsGifts
				);
			if (promo != null)
			{
				_promoGifts = promo.id;
				switch (_promoGifts)
				{
					case mp::GamePromotion.DoubleYourSpinsAndGiveYourFriendsFreeBonusSpins:
						_panel.SpeciaGifts_Gifts();
						break;
					case mp::GamePromotion.DoubledCoinsAndSharedCoinsGifts:
						_panel.SpeciaGifts_Coins();
						break;
					case mp::GamePromotion.DoubledSpinsAndSharedSpinsGifts:
						_panel.SpeciaGifts_Spins();
						break;
				}
			}
			else if (_gameSession.IsFeatureEnabled(GameFeature.SeasonalPromo))
			{
				_promoGifts = mp::GamePromotion.CollectAllAndGiveYourFriendsAChance;
				_panel.SpeciaGifts_Open();
			}
		}

		private void SetupTournamania()
		{
			// Stored for ShowTooltips, which shows the Tournamania window only when this is true.
			_promoTournamania = _gameSession.Promotions.IsEnabled(mp::GamePromotion.Tournamania);
			if (_promoTournamania)
			{
				_panel.SpecialTournament_Special();
			}
		}

		private void SetupSpecialBonus()
		{
			// The first match in this priority wins: the turbo promotion, the two-white-wedges
			// feature, the quadruple-bets promotion, then the hourly-share feature. Promotions go
			// to _promoBonus and features to _promoBonusFeature.
			if (_gameSession.Promotions.IsEnabled(mp::GamePromotion.DoubleYourBetsAndEarnSpecialTurboBonus))
			{
				_promoBonus = mp::GamePromotion.DoubleYourBetsAndEarnSpecialTurboBonus;
			}
			else if (_gameSession.IsFeatureEnabled(GameFeature.TwoWhiteWedgesPromo))
			{
				_promoBonusFeature = GameFeature.TwoWhiteWedgesPromo;
			}
			else if (_gameSession.Promotions.IsEnabled(mp::GamePromotion.QuadrupleYourBets))
			{
				_promoBonus = mp::GamePromotion.QuadrupleYourBets;
			}
			else if (_gameSession.IsFeatureEnabled(GameFeature.HourlyXWhenShareForMoreMinutes))
			{
				_promoBonusFeature = GameFeature.HourlyXWhenShareForMoreMinutes;
			}
		}

		/// <summary>
		/// The power button reopens the hourly-bonus info tooltip without checking the per-session
		/// flag, though a visible bonanza tooltip still blocks it.
		/// </summary>
		private void OnHrPowerBtnClicked()
		{
			ShowHrInfoTooltip();
			_panel.RunTimer();
		}

		private void OnSpeciailWindowShareBtnClicked()
		{
			_panel.HideAll();

			// Facebook mode shares and tracks, GameCenter mode opens the registration reminder,
			// and other modes only close the panel.
			if (_gameSession.LoginMode == LoginMode.Facebook)
			{
				_giftSharingManager.Share(new SpecialPromotionSharing(_gameSession.Promotions.Get(mp::GamePromotion.Tournamania)));
				TrackUI(mp::GamePromotion.Tournamania);
			}
			else if (_gameSession.LoginMode == LoginMode.GameCenter)
			{
				ShowFacebookReminder();
			}
		}

		private void OnHrTooltipInfoShareBtnClicked()
		{
			_panel.HideAll();

			// Only the turbo bonus is shared here; with any other _promoBonus in Facebook mode the
			// click just hides the panel. Setting IsPromoTurboShared disables the share button on
			// later turbo tooltips.
			if (_gameSession.LoginMode == LoginMode.Facebook
				&& _promoBonus == mp::GamePromotion.DoubleYourBetsAndEarnSpecialTurboBonus)
			{
				_giftSharingManager.Share(new SpecialPromotionSharing(_gameSession.Promotions.Get(mp::GamePromotion.DoubleYourBetsAndEarnSpecialTurboBonus)));
				_promoSettings.IsPromoTurboShared = true;
				TrackUI(mp::GamePromotion.DoubleYourBetsAndEarnSpecialTurboBonus);
			}
			else if (_gameSession.LoginMode == LoginMode.GameCenter)
			{
				ShowFacebookReminder();
			}
		}

		private void OnJumboShareBtnClicked()
		{
			_panel.HideAll();

			if (_gameSession.LoginMode == LoginMode.Facebook)
			{
				switch (_promoGifts)
				{
					case mp::GamePromotion.DoubleYourSpinsAndGiveYourFriendsFreeBonusSpins:
						_giftSharingManager.Share(new SpecialPromotionSharing(_gameSession.Promotions.Get(mp::GamePromotion.DoubleYourSpinsAndGiveYourFriendsFreeBonusSpins)));
						_promoSettings.IsPromoJumboGiftsShared = true;
						TrackUI(mp::GamePromotion.DoubleYourSpinsAndGiveYourFriendsFreeBonusSpins);
						break;
					case mp::GamePromotion.DoubledCoinsAndSharedCoinsGifts:
						_giftSharingManager.Share(new SpecialPromotionSharing(_gameSession.Promotions.Get(mp::GamePromotion.DoubledCoinsAndSharedCoinsGifts)));
						_promoSettings.IsPromoJumboCoinsShared = true;
						TrackUI(mp::GamePromotion.DoubledCoinsAndSharedCoinsGifts);
						break;
					case mp::GamePromotion.DoubledSpinsAndSharedSpinsGifts:
						_giftSharingManager.Share(new SpecialPromotionSharing(_gameSession.Promotions.Get(mp::GamePromotion.DoubledSpinsAndSharedSpinsGifts)));
						_promoSettings.IsPromoJumboSpinsShared = true;
						TrackUI(mp::GamePromotion.DoubledSpinsAndSharedSpinsGifts);
						break;
					case mp::GamePromotion.CollectAllAndGiveYourFriendsAChance:
						// Built from the id alone; in SetupGifts this value comes from the
						// SeasonalPromo feature, not from an enabled session promotion.
						_giftSharingManager.Share(new SpecialPromotionSharing(mp::GamePromotion.CollectAllAndGiveYourFriendsAChance));
						_promoSettings.IsPromoJumboCollectAllShared = true;
						TrackUI(mp::GamePromotion.CollectAllAndGiveYourFriendsAChance);
						break;
				}
			}
			else if (_gameSession.LoginMode == LoginMode.GameCenter)
			{
				ShowFacebookReminder();
			}
		}

		public void OnTwoWhiteWedgesTooltipShareClicked()
		{
			_panel.HideAll();

			if (_gameSession.LoginMode == LoginMode.Facebook
				&& _promoBonusFeature == GameFeature.TwoWhiteWedgesPromo)
			{
				// Also built from the id alone, because two-white-wedges is enabled as a feature
				// rather than as a session promotion.
				_giftSharingManager.Share(new SpecialPromotionSharing(mp::GamePromotion.TwoWhiteWedgesPromo));
				_promoSettings.IsPromoTwoWhiteWedgesShared = true;
				TrackUI(mp::GamePromotion.TwoWhiteWedgesPromo);
			}
			else if (_gameSession.LoginMode == LoginMode.GameCenter)
			{
				ShowFacebookReminder();
			}
		}

		private void TrackUI(mp::GamePromotion promoType, bool isImpression = false)
		{
			// Promotions not listed below, such as QuadrupleYourBets, keep an empty page and id 0.
			string page = string.Empty;
			int promoTypeId = 0;

			// Maps each promotion to the page name used in the share-click path and to the numeric
			// id sent in analytics events; for example, Tournamania gives "tournamania_sp" and 10.
			switch (promoType)
			{
				case mp::GamePromotion.TwoWhiteWedgesPromo:
					page = "two_white_wedges_sp";
					promoTypeId = 135;
					break;
				case mp::GamePromotion.DoubleYourBetsAndEarnSpecialTurboBonus:
					page = "turbo_special_bonus_sp";
					promoTypeId = 4;
					break;
				case mp::GamePromotion.DoubledSpinsAndSharedSpinsGifts:
					page = "jumbo_spins_sp";
					promoTypeId = 6;
					break;
				case mp::GamePromotion.DoubleYourSpinsAndGiveYourFriendsFreeBonusSpins:
					page = "jumbo_gifts_sp";
					promoTypeId = 8;
					break;
				case mp::GamePromotion.DoubledCoinsAndSharedCoinsGifts:
					page = "jumbo_coins_sp";
					promoTypeId = 7;
					break;
				case mp::GamePromotion.Tournamania:
					page = "tournamania_sp";
					promoTypeId = 10;
					break;
				case mp::GamePromotion.CollectAllAndGiveYourFriendsAChance:
					page = "collect_all";
					promoTypeId = 11;
					break;
			}

			if (isImpression)
			{
				// Impressions log only the event, while shares also send a UI path built from the
				// page name. The lambda captures promoTypeId and builds the event when LogEvent
				// invokes it.
				_analytics.LogEvent(() => new PromotionDialogImpressionEvent(promoTypeId, TranFunnelId.Get()));
			}
			else
			{
				_analytics.LogEvent(() => new PromotionDialogShareEvent(promoTypeId, TranFunnelId.Get()));
				_analytics.TrackUI(String.Format("/lobby/сlicks_on_share/{0}", page));
			}
		}

		protected async void ShowFacebookReminder()
		{
			// This method is async void: the popup controller is created as a child of this
			// controller, and its Unit result is discarded.
			await this
						.CreateAndAddController<RegistrationInfoPopupController<RegistrationInfoForReminderPopup>, Unit>(_controllerContext, _overlayFactory);
		}

		private void ShowBonanzaToolptip()
		{
			// Nothing is shown while the hourly bonus is ready, and the visibility flag then keeps
			// its previous value.
			if (_gameSession.BonusModel.IsReady)
			{
				return;
			}

			_isBonanzaToolptipVisible = false;

			if (_boostersService.IsBonanzaActive)
			{
				// Each bonanza tooltip is marked shown in BoostersService before display, so it
				// appears only once until that flag is reset.
				if (!_boostersService.IsBonanzaGiveYourMoreTooltipShown)
				{
					_boostersService.MarkBonanzaGiveYourMoreTooltipShown();
					_isBonanzaToolptipVisible = true;
					ShowActiveBonanzaTooltip();
				}
			}
			else
			{
				// The boost-me tooltip needs three things: it hasn't been shown, the session has a
				// mega bonus, and the IsBoostMeEnabled feature is on.
				var shouldShowBoostme = !_boostersService.IsBonanzaBoostMeTooltipShown && _gameSession.IsMegaBonus
					&& _gameSession.IsFeatureEnabled(GameFeature.IsBoostMeEnabled);
				if (shouldShowBoostme)
				{
					_boostersService.MarkBonanzaBoostMeTooltipShown();
					_isBonanzaToolptipVisible = true;
					_panel.ShowBoostmeTooltip(_boostersService.BonanzaMultiplier);
				}
			}
		}

		private void ShowActiveBonanzaTooltip()
		{
			_panel.ShowBonanzaGiveYourMore(_boostersService.BonanzaMultiplier, _gameSession.IsFeatureEnabled(GameFeature.TwoWhiteWedgesPromo));
		}

		private void BonusControllerOnBoostMeVisualStateChanged()
		{
			// Re-runs the full tooltip pass; per-session flags keep tooltips that were already
			// shown from reappearing.
			ShowTooltips();
		}

		private void PanelOnHourlyBonusAnimationFinished()
		{
			if (!_gameSession.IsMegaBonus)
			{
				// Show boostme tooltip after next bonus animation
				_boostersService.MarkBonanzaBoostMeTooltipShown(false);
			}
		}

		private void PanelOnTouchHookCancelled()
		{
			_isBonanzaToolptipVisible = false;
		}

		private void BonusControllerOnShowBonanzaTooltip()
		{
			// Shows the active bonanza tooltip directly, skipping the once-only check in
			// ShowBonanzaToolptip, then restarts the panel timer.
			ShowActiveBonanzaTooltip();
			_panel.RunTimer();
		}
	}
}
