/*
 * Drives the promotion area of the top panel: it chooses which XP, loyalty and sale indications
 * the panel shows, which one-time tooltips appear, and what happens on share and boost-me clicks.
 * OnInitialize subscribes to level-up events, OnStart takes the panel from the parent
 * TopPanelController and works out whether sharing from the UI is allowed before calling Setup and
 * attaching panel and booster handlers, and OnStop detaches them again. The chosen XP promotion
 * (_promoXp), the loyalty promotion (_promoLoyalty), the active level blast booster and the
 * boost-me flag are kept in fields. SetupIndications fills them, and the tooltip, share and
 * analytics methods then read them. Booster changes, booster finish and level-up all call
 * SetupIndications again, so the panel follows the current promotion and booster state.
 */
using System;
using System.Reactive.Concurrency;
using System.Threading.Tasks;
using SYDENOR.Common.Mvvm.Extensions.Lifecycle.Linking;
using SYDENOR.Common.SocialNetwork;
using Evtero.Ext;
using SYDENOR.Common.UI;
using BRITEVEX.Arena.Arena.Arena;
using BRITEVEX.Arena.Panels.UI;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Shared;
using BRITEVEX.Shared.AnalitiScreens;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.API.Model.Lobby.Promotions;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.Analytics.EventStreaming.ModelStates;
using BRITEVEX.Shared.Analytics.RegistrationUI.Controllers;
using BRITEVEX.Shared.Analytics.RegistrationUI.Info;
using BRITEVEX.Shared.Boosters;
using BRITEVEX.Shared.Boosters.Models;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Gifts.Facade;
using BRITEVEX.Shared.Gifts.Model.Sharings;
using BRITEVEX.Shared.Games;
using BRITEVEX.Shared.LuckyBow;
using BRITEVEX.Shared.Notifications.FanPage;
using BRITEVEX.Shared.PiggyBank.Service;
using BRITEVEX.Shared.Payments.Controller;
using BRITEVEX.Shared.Payments.Model;
using BRITEVEX.Shared.PersonalOffers.Model;
using BRITEVEX.Shared.PersonalOffers.ModelView;
using BRITEVEX.Shared.PersonalOffers.Service;
using BRITEVEX.Shared.Resources;
using BRITEVEX.Shared.RegistrationReminders;
using BRITEVEX.Shared.RegistrationReminders.Views;
using BRITEVEX.Shared.Settings;
using BRITEVEX.Shared.Utils;
using GameSession = BRITEVEX.Shared.Common.Model.GameSession;
using BRITEVEX.Shared.Analytics.EventStreaming;
using UnitResult = SYDENOR.Common.UI.OperationResult<Evtero.Unit>;

namespace BRITEVEX.Arena.Panels.Promotion
{
    public class TopPanelPromotionController : ControllerBase
    {
        #region [   Dependency    ]

        private readonly PromoSettings _promoSettings;
        private readonly GameSession _gameSession;
        /// <summary>
        /// Wrapped in Lazy; in this class its Value is read only by the piggy bank branches of
        /// ShowTooltips.
        /// </summary>
        private readonly Lazy<IPiggyBankService> _piggyBankService;
        private readonly RenvatraAnalytics _analytics;
        private readonly GiftSharingManager _giftSharingManager;
        private readonly ISocialNetwork _socialNetwork;
        private readonly BoostersService _boostersService;
        private readonly SessionEventAggregator _sessionEventAggregator;
        private readonly CommandFactory _commandFactory;
        private readonly PersonalOffersService _personalOffersService;
        private readonly ControllerFactory _controllerContext;
        private readonly IOverlayFactory _overlayFactory;

        public TopPanelPromotionController(GameSession gameSession
            , Lazy<IPiggyBankService> piggyBankService
            , RenvatraAnalytics analytics
            , GiftSharingManager giftSharingManager
            , ControllerFactory controllerContext
            , IOverlayFactory overlayFactory
            , PromoSettings promoSettings
            , ISocialNetwork socialNetwork
            , BoostersService boostersService
            , SessionEventAggregator sessionEventAggregator
            , CommandFactory commandFactory
            , PersonalOffersService personalOffersService)
        {
            _piggyBankService = piggyBankService;
            _analytics = analytics;
            _giftSharingManager = giftSharingManager;
            _promoSettings = promoSettings;
            _gameSession = gameSession;
            _socialNetwork = socialNetwork;
            _boostersService = boostersService;
            _sessionEventAggregator = sessionEventAggregator;
            _commandFactory = commandFactory;
            _personalOffersService = personalOffersService;
            _controllerContext = controllerContext;
            _overlayFactory = overlayFactory;
        }
        #endregion

        /// <summary>
        /// XP-area promotion chosen by SetupIndications, or GamePromotion.none when no candidate is
        /// enabled; the tooltip and share methods switch on it.
        /// </summary>
        private GamePromotion _promoXp;
        /// <summary>
        /// Loyalty promotion chosen by SetupLoyalty; ShowLoyaltyPromoTooltip and
        /// OnSRWindowShareBtnClicked switch on it.
        /// </summary>
        private GamePromotion _promoLoyalty;
        /// <summary>
        /// Computed once in OnStart; combined with the per-promotion "already shared" settings to
        /// decide whether a tooltip offers a share button.
        /// </summary>
        private bool _isShareFromUIEnabled;
        /// <summary>
        /// Level blast booster whose TimerElapsed and Finished events are currently hooked; kept so
        /// they can be unhooked when it is replaced, finishes, or the controller stops.
        /// </summary>
        private BoosterBase _activeBooster;
        private TopPanel _panel;
        /// <summary>
        /// Level-up subscription made in OnInitialize and released in OnDispose.
        /// </summary>
        private IDisposable _levelUpSubscription;
        /// <summary>
        /// True while the level blast boost-me element is shown; set only by ShowLevelBlastBoostMe
        /// and HideLevelBlastBoostMe.
        /// </summary>
        private bool _isBoostMe;
        /// <summary>
        /// Public and never assigned in this class; tooltip selection, analytics paths and the
        /// payment page state all branch on Lobby versus other locations.
        /// </summary>
        public TopPanelController.Location PanelLocation;
        /// <summary>
        /// Public and not assigned here; read only by the piggy-bank-full tooltip branch of
        /// ShowTooltips.
        /// </summary>
        public ArenaNavigationSource NavigatedFrom;
        /// <summary>
        /// Used as the path segment of share tracking when the panel is not in the lobby.
        /// </summary>
        public string CurrentGameName;

        /// <summary>
        /// Shows at most one tooltip from the else-if chain, in priority order: boost-me, active
        /// level blast, piggy info in game, piggy maxed out in lobby after returning from a game,
        /// then the open-XP tooltip. Each branch first records that its tooltip was seen, so it
        /// appears only once. The loyalty tooltip is handled separately once per session, and the
        /// panel timer is always started at the end.
        /// </summary>
        public void ShowTooltips()
        {
            // Boost-me wins when its tooltip has not been shown yet and the feature is on.
            // HideLevelBlastBoostMe clears that flag, so the tooltip can appear again the next
            // time boost-me is shown.
            if (_isBoostMe && !_boostersService.IsLevelBlastBoostMeTooltipShown
                && _gameSession.IsFeatureEnabled(GameFeature.PromotionLevelBlastBoostMeUI))
            {
                _boostersService.MarkLevelBlastBoostMeTooltipShown(true);
                ShowBoostMeLevelBlastTooltip();
            }
            else if (_boostersService.IsLevelBlastActive && !_promoSettings.HasSeenDoubleXpTooltip)
            {
                // This flag is shared with the open-XP branch below, so once the level blast
                // tooltip has been seen, the open-XP tooltip is not shown automatically either,
                // and the other way round.
                _promoSettings.HasSeenDoubleXpTooltip = true;
                ShowActiveLevelBlastTooltips();

            }
            else if (PanelLocation == TopPanelController.Location.Game
                && !_piggyBankService.Value.IsPiggyBankInfoTooltipShown
                && !_piggyBankService.Value.IsPiggyBankFull)
            {
                _piggyBankService.Value.MarkPiggyBankInfoTooltipShown();
                _panel.ShowPiggyInfo();
            }
            else if (_promoXp != GamePromotion.piggy_more_coins
                && PanelLocation == TopPanelController.Location.Lobby
                && NavigatedFrom == ArenaNavigationSource.Game
                && _piggyBankService.Value.IsPiggyBankFull
                && !_piggyBankService.Value.IsPiggyBankCapTooltipShown)
            {
                _piggyBankService.Value.MarkPiggyBankCapTooltipShown();
                _panel.ShowPiggyMaxedOutTooltip();
            }
            else if (PanelLocation == TopPanelController.Location.Lobby
                && !_promoSettings.HasSeenDoubleXpTooltip
                && _promoXp != GamePromotion.none
                && !_isBoostMe)
            {
                _promoSettings.HasSeenDoubleXpTooltip = true;
                ShowOpenXpTooltip();
            }

            // Independent of the chain above, so the loyalty tooltip can show alongside one of
            // those tooltips; the settings flag limits it to once per session.
            if (!_promoSettings.HasSeenPromoStatusInThisSession)
            {
                _promoSettings.HasSeenPromoStatusInThisSession = true;
                ShowLoyaltyPromoTooltip();
            }

            _panel.RunTimer();
        }


        #region [   PromotionControllerBase    ]



        public override bool HasFastInitialization { get { return true; } }
        protected override void OnInitialize()
        {
            // The handler reaches the controller through its first argument instead of capturing
            // this.
            _levelUpSubscription = _sessionEventAggregator.LevelUp.WeakSubscribe( this, (o, l) => o.OnLevelUp());
		}
		 
	    /// <summary>
	    /// Share availability needs the fan_page promotion plus a login that can publish: a user
	    /// account always qualifies, a Facebook login qualifies only if the Publish permission
	    /// check returns true, and any other mode does not. Because of the short-circuit, the
	    /// permission check is awaited only when fan_page is enabled. Setup and every handler
	    /// attachment run after that await, so the panel shows no promotion state until the check
	    /// completes.
	    /// </summary>
	    protected override async void OnStart()
		{
			_panel = ((TopPanelController)Parent).Panel;
			_isShareFromUIEnabled = _gameSession.Promotions.IsEnabled(GamePromotion.fan_page) && await (_gameSession.LoginMode == LoginMode.UserAccount
				? Task.FromResult(true) : _gameSession.LoginMode == LoginMode.Facebook ? _socialNetwork.HasPermission(SocialNetworkPermission.Publish) : Task.FromResult(false));
			Setup();
			_panel.OnSRWindowShareBtnClicked += OnSRWindowShareBtnClicked;
			_panel.OnXPPopupShareBtnClicked += OnXPPopupShareBtnClicked;
			_panel.OnPiggyDayTooltipShareBtnClicked += OnPiggyDayTooltipShareBtnClicked;
			_panel.OnShowOpenXpBtnClicked += OnShowOpenXpBtnClicked;
			// Finishing a personal offer re-runs the whole Setup, so SetupPromo can restore the
			// sale buttons it skipped while the offer was active.
			_panel.PersonalOfferCompleted += Setup;
			_panel.LevelBlastBoostMeClicked += PanelOnLevelBlastBoostMeClicked;
			_boostersService.Boosters.ItemsChanged += BoostersServiceOnBoostersChanged;
        }
        /// <summary>
        /// Detaches every handler attached in OnStart, plus the booster handlers attached in
        /// SetupLevelBlastIndication.
        /// </summary>
        protected override void OnStop()
        {
            _panel.OnSRWindowShareBtnClicked -= OnSRWindowShareBtnClicked;
            _panel.OnXPPopupShareBtnClicked -= OnXPPopupShareBtnClicked;
            _panel.OnPiggyDayTooltipShareBtnClicked -= OnPiggyDayTooltipShareBtnClicked;
            _panel.OnShowOpenXpBtnClicked -= OnShowOpenXpBtnClicked;
            _panel.PersonalOfferCompleted -= Setup;
            _panel.LevelBlastBoostMeClicked -= PanelOnLevelBlastBoostMeClicked;
            _boostersService.Boosters.ItemsChanged -= BoostersServiceOnBoostersChanged;
            if (_activeBooster != null)
            {
                _activeBooster.TimerElapsed -= ActiveBoosterOnTimerElapsed;
                _activeBooster.Finished -= ActiveBoosterOnFinished;
            }
        }
        protected override void OnDispose()
        {
            _levelUpSubscription.Dispose();
        }
        #endregion

        /// <summary>
        /// The order matters only for SetupIndications, which sets _promoXp and may set _isBoostMe,
        /// values that later tooltip calls read.
        /// </summary>
        private void Setup()
        {
            SetupPromo();
            SetupLoyalty();
            SetupIndications();
        }

        /// <summary>
        /// The candidate lists are passed to GetFirstEnabled in the order shown. While level blast
        /// is active, the piggy promotions are left out, so _promoXp can then only be multiply_xp,
        /// double_boom, level_blast or none.
        /// </summary>
        private void SetupIndications()
        {
            var promotions = new[]
            {
                GamePromotion.piggy_seed,
                GamePromotion.piggy_more_coins,
                GamePromotion.multiply_xp,
                GamePromotion.double_boom,
                GamePromotion.level_blast
            };

            var promotionsOverLevelBlast = new[]
            {
                GamePromotion.multiply_xp,
                GamePromotion.double_boom,
                GamePromotion.level_blast
            };

            var firstEnabled = _gameSession.Promotions.GetFirstEnabled(
                _boostersService.IsLevelBlastActive ? promotionsOverLevelBlast : promotions);
            _promoXp = firstEnabled?.id ?? GamePromotion.none;

            // Clears any previous XP indication before drawing either the level blast or the plain
            // XP indication.
            _panel.HideXpIndication();
            if (_boostersService.IsLevelBlastActive)
            {
                SetupLevelBlastIndication();
            }
            else
            {
                SetupXpIndication();
            }
            
        }

        /// <summary>
        /// When boost-me is shown, it takes the place of every XP promotion tag. Otherwise the
        /// progress container is set to blue, and every case except the two piggy ones goes through
        /// showAction, which switches it to red. The shifted "Piggy" variant of a tag is used when
        /// the UIFixElementsOverlap feature is enabled.
        /// </summary>
        private void SetupXpIndication()
        {
            if (ShowLevelBlastBoostMe(_gameSession.UserInfo.level)) return;

            Action<Action, Action> showAction = (show, showWithShift) =>
            {
                if (_gameSession.IsFeatureEnabled(GameFeature.UIFixElementsOverlap))
                    showWithShift();
                else
                    show();
                _panel.ProgressContainer_Red();
            };
            _panel.ProgressContainer_Blue();
	        switch (_promoXp)
            {
                case GamePromotion.piggy_seed:
                    _panel.PiggyDayBadge_ShowElement();
                    break;
                case GamePromotion.piggy_more_coins:
                    PiggyMoreCoinsData data = _gameSession.Promotions.Get(GamePromotion.piggy_more_coins).GetData<PiggyMoreCoinsData>();
                    _panel.PiggyDayBadge_ShowDynamicTag();
                    _panel.SetupPiggyMoreCoins(data.coinsPercentage);
                    break;
                case GamePromotion.multiply_xp:
                    var multiplyXpData = _gameSession.Promotions.Get(GamePromotion.multiply_xp).GetData<MultiplyXpData>();
                    // Multipliers below 10 keep one decimal, rounded away from zero; larger ones
                    // are floored. For example, 2.25 becomes 2.3 and 12.7 becomes 12.
                    var multiplier = multiplyXpData.multiplier < 10 ? Math.Round(multiplyXpData.multiplier, 1, MidpointRounding.AwayFromZero) : Math.Floor(multiplyXpData.multiplier);
                    var message = String.Format(AppResources.Panels_Top_LevelUpFaster, multiplier.ToCommaSeparatedStringWithFractional());
                    showAction(_panel.LevelUp_ShowXpDayTag, _panel.LevelUp_ShowXpDayTagPiggy);
                    _panel.SetupMultiplyXpPromo(message);
                    break;

                case GamePromotion.double_boom:
                    var doubleBoomData = _gameSession.Promotions.Get(GamePromotion.double_boom).GetData<DoubleBoomData>();
                    var evenBoomOrOddBoom = doubleBoomData.isEven ? AppResources.Panels_Top_BoomEven : AppResources.Panels_Top_BoomOdd;
                    var doubleBoomTxt = String.Format(AppResources.Panels_Top_BoomNumbers, evenBoomOrOddBoom);
                    showAction(_panel.LevelUp_ShowDoubleBoomTag, _panel.LevelUp_ShowDoubleBoomTagPiggy);
                    _panel.SetupDoubleBoomPromo(doubleBoomTxt);
                    break;

                case GamePromotion.level_blast:
                    showAction(_panel.LevelUp_ShowLevelUp, _panel.LevelUp_ShowLevelUpPiggy);
                    break;
            }
        }

        /// <summary>
        /// Looks only at status_boost and double_sp. When neither is enabled, _promoLoyalty keeps
        /// its earlier value and the panel is not changed.
        /// </summary>
        private void SetupLoyalty()
        {
            var promotionInfo = _gameSession.Promotions.GetFirstEnabled(new[] { GamePromotion.status_boost, GamePromotion.double_sp });
            if (promotionInfo != null)
            {
                _promoLoyalty = promotionInfo.id;
                switch (_promoLoyalty)
                {
                    case GamePromotion.status_boost:
                        _panel.DoubleSP_StatusBoost();
                        break;

                    case GamePromotion.double_sp:
                        _panel.DoubleSP_DoubleSP();
                        break;
                }
            }
        }

        /// <summary>
        /// While a personal offer is active and its EndTime, compared with local DateTime.Now, has
        /// not passed, the sale buttons are left untouched. Otherwise the two feature flags pick
        /// one of four layouts: the animated buy button with the sale button raised and the lucky
        /// bow shown, the animated button alone, the plain button with the sale button raised, or
        /// the plain button alone.
        /// </summary>
        private void SetupPromo()
        {
            PersonalOffer activeOffer = _personalOffersService.ActiveOffer;

            if (activeOffer != null && DateTime.Now < activeOffer.EndTime)
                return;

            bool isTopSaleEnabled = _gameSession.IsFeatureEnabled(GameFeature.PromotionTopSaleOfferUI);
            bool isLuckyBowEnabled = _gameSession.IsFeatureEnabled(GameFeature.PromotionLuckyBowOfferUI);

            if (isTopSaleEnabled && isLuckyBowEnabled)
            {
                _panel.ButtonsContainer_BuyCoinsButtonAnimated();
                _panel.SaleBt_Up();
                _panel.LuckyBow(true);
            }
            else if (isTopSaleEnabled)
            {
                _panel.ButtonsContainer_BuyCoinsButtonAnimated();
            }
            else if (isLuckyBowEnabled)
            {
                _panel.ButtonsContainer_BuyCoinsButton();
                _panel.SaleBt_Up();
            }
            else
            {
                _panel.ButtonsContainer_BuyCoinsButton();
            }
        }

        /// <summary>
        /// The share button is offered only when that promotion has not been shared yet and sharing
        /// from the UI is enabled. Each promotion tooltip is logged as an impression; with no
        /// loyalty promotion, the window goes back to its default state.
        /// </summary>
        private void ShowLoyaltyPromoTooltip()
        {
            switch (_promoLoyalty)
            {
                case GamePromotion.status_boost:
                    _panel.ShowSRWindowInBoostState(!_promoSettings.IsPromoBoostShared && _isShareFromUIEnabled);
                    TrackUI(GamePromotion.status_boost, true);
                    break;
                case GamePromotion.double_sp:
                    _panel.ShowSRWindowInDoubleSPState(!_promoSettings.IsPromoDoubleSPShared && _isShareFromUIEnabled);
                    TrackUI(GamePromotion.double_sp, true);
                    break;
                default:
                    _panel.SRWindow_Default();
                    break;
            }
        }

        /// <summary>
        /// Builds the tooltip text for the current XP promotion and records an analytics path that
        /// starts with "lobby" or "game". The two piggy promotions show their own tooltip only once
        /// per session and only in the lobby; otherwise, and for none, the plain XP popup is shown.
        /// In every case the tooltip then gets the current experience, next-level experience and
        /// level.
        /// </summary>
        private void ShowOpenXpTooltip()
        {
            var tapType = PanelLocation == TopPanelController.Location.Lobby ? "lobby" : "game";

            switch (_promoXp)
            {
                case GamePromotion.level_blast:
                    var blastData = _gameSession.Promotions.Get(GamePromotion.level_blast).GetData<LevelBlastData>();
                    var frac1 = blastData.multiplier < 10 ? Math.Round(blastData.multiplier, 1, MidpointRounding.AwayFromZero) : Math.Floor(blastData.multiplier);
                    // A multiplier of 1 adds no "X" text because of the 1.001 threshold; 2 adds "
                    // X2". The level is reduced to its last digit, so level 30 passes 0.
                    var text1 = string.Format(AppResources.Panels_Top_GetYourLevelUpBonus, frac1 > 1.001 ? " X" + frac1.ToCommaSeparatedStringWithFractional() : string.Empty
                        , blastData.level % 10, "\r\n");
                    _panel.ShowOpenXpTooltipInLevelUpPiggyState(!_promoSettings.IsPromoLevelUpShared && _isShareFromUIEnabled,
                        "LIMITED TIME ONLY!", text1);
                    _analytics.TrackUI($"/{tapType}/experience-click/level_blast_sp");
                    TrackUI(GamePromotion.level_blast, true);
                    break;

                case GamePromotion.double_boom:
                    var doubleBoomData = _gameSession.Promotions.Get(GamePromotion.double_boom).GetData<DoubleBoomData>();
                    var frac2 = doubleBoomData.multiplier < 10 ? Math.Round(doubleBoomData.multiplier, 1, MidpointRounding.AwayFromZero) : Math.Floor(doubleBoomData.multiplier);
                    var text2 = string.Format(AppResources.Panels_Top_ReachNumberedLevels,
                        doubleBoomData.isEven ? AppResources.Panels_Top_BoomEven : AppResources.Panels_Top_BoomOdd, frac2.ToCommaSeparatedStringWithFractional(), "\r\n");
                    _panel.ShowOpenXpTooltipInDoubleBoomState(AppResources.Panels_Top_TodayOnly, text2);
                    _analytics.TrackUI($"/{tapType}/experience-click/double_boom_sp");
                    // Unlike the other two XP promotions, double_boom records no promotion
                    // impression.
                    break;

                case GamePromotion.multiply_xp:
                    var multiplyXpData = _gameSession.Promotions.Get(GamePromotion.multiply_xp).GetData<MultiplyXpData>();
                    var frac = multiplyXpData.multiplier < 10 ? Math.Round(multiplyXpData.multiplier, 1, MidpointRounding.AwayFromZero) : Math.Floor(multiplyXpData.multiplier);
                    var text = string.Format(AppResources.Panels_Top_LevelUpFasterWithX, frac.ToCommaSeparatedStringWithFractional(), "\r\n");
                    _panel.ShowOpenXpTooltipInDoubleXpState(!_promoSettings.IsPromoDoubleXpShared && _isShareFromUIEnabled,
                        AppResources.Panels_Top_TodayOnly, text);
                    _analytics.TrackUI($"/{tapType}/experience-click/multiply_xp_sp");
                    TrackUI(GamePromotion.multiply_xp, true);
                    break;
                
                case GamePromotion.piggy_more_coins:
                    if (!_promoSettings.HasSeenPiggyMoreCoinsInThisSession && PanelLocation == TopPanelController.Location.Lobby)
                    {
                        _promoSettings.HasSeenPiggyMoreCoinsInThisSession = true;
                        _panel.ShowPiggyDayTooltip(!_promoSettings.IsPromoPiggyMoreCoinsShared && _isShareFromUIEnabled);
                        TrackUI(GamePromotion.piggy_more_coins, true);
                }
                    else
                        _panel.ShowXpPopup();
                    break;
                
                case GamePromotion.piggy_seed:
                    if (!_promoSettings.HasSeenPiggySeedInThisSession && PanelLocation == TopPanelController.Location.Lobby)
                {
                    _promoSettings.HasSeenPiggySeedInThisSession = true;
                    _panel.ShowPiggySeedTooltip();
                }
                    else
                        _panel.ShowXpPopup();
                    break;
                
                case GamePromotion.none:
                    _panel.ShowXpPopup();
                    break;
            }

            _panel.InvalidateOpenXpTooltip(_gameSession.Experience, _gameSession.UserInfo.next_level_experience, _gameSession.UserInfo.level);
        }

        /// <summary>
        /// Only a Facebook login actually shares; after sharing, the matching "shared" flag is set
        /// so later tooltips stop offering the share button. A user account login gets the
        /// registration reminder instead, and any other login mode does nothing.
        /// </summary>
        void OnSRWindowShareBtnClicked()
        {
            if (_gameSession.LoginMode == LoginMode.Facebook)
            {
                switch (_promoLoyalty)
                {
                    case GamePromotion.double_sp:
                        _giftSharingManager.Share(new SpecialPromotionSharing(_gameSession.Promotions.Get(GamePromotion.double_sp)));
                        _promoSettings.IsPromoDoubleSPShared = true;
                        TrackUI(GamePromotion.double_sp);
                        break;
                    case GamePromotion.status_boost:
                        _giftSharingManager.Share(new SpecialPromotionSharing(_gameSession.Promotions.Get(GamePromotion.status_boost)));
                        _promoSettings.IsPromoBoostShared = true;
                        TrackUI(GamePromotion.status_boost);
                        break;
                }

            }
            else if (_gameSession.LoginMode == LoginMode.UserAccount)
            {
                ShowFacebookReminder();
            }
        }

        /// <summary>
        /// Shares only level_blast and multiply_xp; for any other _promoXp, a Facebook click does
        /// nothing.
        /// </summary>
        void OnXPPopupShareBtnClicked()
        {
            if (_gameSession.LoginMode == LoginMode.Facebook)
                switch (_promoXp)
                {
                    case GamePromotion.level_blast:
                        _giftSharingManager.Share(new SpecialPromotionSharing(_gameSession.Promotions.Get(GamePromotion.level_blast)));
                        _promoSettings.IsPromoLevelUpShared = true;
                        TrackUI(GamePromotion.level_blast);
                        break;
                    case GamePromotion.multiply_xp:
                        _giftSharingManager.Share(new SpecialPromotionSharing(_gameSession.Promotions.Get(GamePromotion.multiply_xp)));
                        _promoSettings.IsPromoDoubleXpShared = true;
                        TrackUI(GamePromotion.multiply_xp);
                        break;
                }

            else if (_gameSession.LoginMode == LoginMode.UserAccount)
            {
                ShowFacebookReminder();
            }
        }

        /// <summary>
        /// The piggy sharing carries the promotion's coinsPercentage together with the promotion
        /// itself.
        /// </summary>
        void OnPiggyDayTooltipShareBtnClicked()
        {
            if (_gameSession.LoginMode == LoginMode.Facebook)
            {
                PiggyMoreCoinsData data = _gameSession.Promotions.Get(GamePromotion.piggy_more_coins).GetData<PiggyMoreCoinsData>();
                _giftSharingManager.Share(new SpecialPiggyPromotionSharing(_gameSession.Promotions.Get(GamePromotion.piggy_more_coins), data.coinsPercentage));
                _promoSettings.IsPromoPiggyMoreCoinsShared = true;
                TrackUI(GamePromotion.piggy_more_coins);
            }

            else if (_gameSession.LoginMode == LoginMode.UserAccount)
            {
                ShowFacebookReminder();
            }
        }

        /// <summary>
        /// Always logs the click first. In boost-me state, it opens the boosters payment page
        /// instead of a tooltip; otherwise it shows the active level blast tooltip or the open-XP
        /// tooltip and restarts the panel timer.
        /// </summary>
        void OnShowOpenXpBtnClicked()
        {
            _analytics.TrackUI("/lobby/experience-click/");
            _analytics.LogEvent(() => new LobbyExperinceLevelClickEvent());

            if (_isBoostMe)
            {
                OnBoostMeClicked();
            }
            else
            {
                if (_boostersService.IsLevelBlastActive)
                {
                    ShowActiveLevelBlastTooltips();
                }
                else
                {
                    ShowOpenXpTooltip();
                }
                _panel.RunTimer();
            }
        }

        /// <summary>
        /// Turns a promotion into an offer id and numeric type id; a promotion not listed keeps an
        /// empty id and 0. An impression logs only the impression event and returns. A share logs
        /// the share event and also tracks a path whose first segment is "lobby" or CurrentGameName
        /// and whose last segment is the offer id; for example, sharing double_sp in the lobby ends
        /// the path with double_trs_sp.
        /// </summary>
        void TrackUI(GamePromotion promoType, bool isImpression = false)
        {
            string offerId = String.Empty;
            int promoTypeId = 0;

            switch (promoType)
            {
                case GamePromotion.multiply_xp:
                    offerId = "double_xp_sp";
                    promoTypeId = 0;
                    break;

                case GamePromotion.level_blast:
                    offerId = "10_levelup_sp";
                    promoTypeId = 9;
                    break;

                case GamePromotion.double_sp:
                    offerId = "double_trs_sp";
                    promoTypeId = 2;
                    break;

                case GamePromotion.status_boost:
                    offerId = "status_boost_sp";
                    promoTypeId = 3;
                    break;

                case GamePromotion.piggy_more_coins:
                    offerId = "piggy_more_coins";
                    promoTypeId = 23;
                    break;
            }

            // log
            if (isImpression)
            {
                _analytics.LogEvent(() => new PromotionDialogImpressionEvent(promoTypeId, TranFunnelId.Get()));
                return;
            }
            else
            {
                _analytics.LogEvent(() => new PromotionDialogShareEvent(promoTypeId, TranFunnelId.Get()));
            }
            // tracks
            _analytics.TrackUI($"/{(PanelLocation == TopPanelController.Location.Lobby ? "lobby" : CurrentGameName)}/сlicks_on_share/{offerId}");
        }

        protected async void ShowFacebookReminder()
        {
            // Adds the registration reminder popup as a child controller through the controller
            // and overlay factories.
            await this.CreateAndAddController<RegistrationInfoPopupController<RegistrationInfoForReminderPopup>, Evtero.Unit>(_controllerContext, _overlayFactory);
        }
        /// <summary>
        /// Re-runs SetupIndications on any change to the booster list, and removes the boost-me
        /// element once level blast becomes active.
        /// </summary>
        private void BoostersServiceOnBoostersChanged()
        {
            SetupIndications();

            if (_boostersService.IsLevelBlastActive)
            {
                HideLevelBlastBoostMe();
            }
        }

        /// <summary>
        /// Unhooks the previous booster before replacing it, so repeated calls from
        /// SetupIndications never leave two sets of handlers on one booster.
        /// </summary>
        private void SetupLevelBlastIndication()
        {
            if (_activeBooster != null)
            {
                _activeBooster.TimerElapsed -= ActiveBoosterOnTimerElapsed;
                _activeBooster.Finished -= ActiveBoosterOnFinished;
            }
            _activeBooster = _boostersService.Boosters.Get<LevelBlastBooster>();
            _panel.ShowLevelBlastIndication();
	        _panel.ProgressContainer_Red();
            _activeBooster.TimerElapsed += ActiveBoosterOnTimerElapsed;
            _activeBooster.Finished += ActiveBoosterOnFinished;
        }

        /// <summary>
        /// Unhooks itself, clears the level blast indication and XP popup, then re-runs
        /// SetupIndications to rebuild the panel from the current booster state.
        /// </summary>
        private void ActiveBoosterOnFinished()
        {
            _activeBooster.TimerElapsed -= ActiveBoosterOnTimerElapsed;
            _activeBooster.Finished -= ActiveBoosterOnFinished;

            _panel.HideLevelBlastIndication();
            _panel.XpPopup_HideXpPopup();

            SetupIndications();
        }

        /// <summary>
        /// Called on each booster timer tick; it copies the booster's remaining-time string into
        /// the indication.
        /// </summary>
        private void ActiveBoosterOnTimerElapsed()
        {
            string timeLeft = _activeBooster.GetYoursForString();
            _panel.UpdateLevelBlastIndication(timeLeft);
        }

        /// <summary>
        /// tierTxt describes the running booster: the service's multiplier plus the booster's last
        /// digit. When a level_blast promotion targets the same last digit, the two multipliers are
        /// added into a single text; for example, 2 and 3 for digit 5 give 5. When the digits
        /// differ, two separate texts are shown. The piggy promotions and none show only the
        /// booster text.
        /// </summary>
        private void ShowActiveLevelBlastTooltips()
        {
            LevelBlastBooster booster = _boostersService.Boosters.Get<LevelBlastBooster>();
            double levelBlastMultiplier = _boostersService.LevelBlastMultiplier;
            int levelBlastLastDigit = booster.LastDigit;

            string format = AppResources.Panels_Top_GetXYourLevelUpBonusWhen;
            var tierTxt = String.Format(format, levelBlastMultiplier.ToCommaSeparatedStringWithFractional(), levelBlastLastDigit);

            switch (_promoXp)
            {
                case GamePromotion.level_blast:
                    LevelBlastData blastData = _gameSession.Promotions.Get(GamePromotion.level_blast).GetData<LevelBlastData>();
                    if (blastData.level % 10 == levelBlastLastDigit)
                    {
                        var multiplyXpTxt = String.Format(format, (blastData.multiplier + levelBlastMultiplier).ToCommaSeparatedStringWithFractional(), levelBlastLastDigit);
                        _panel.ShowXpPopupOrangeTooltipSimultaneously(multiplyXpTxt);
                    }
                    else
                    {
                        var multiplyXpTxt = String.Format(AppResources.Panels_Top_GetXYourLevelUpBonusWhen, blastData.multiplier.ToCommaSeparatedStringWithFractional(), blastData.level % 10);
                        _panel.ShowXpPopupOrangeTooltipXDays(tierTxt, multiplyXpTxt);
                    }
                    break;

                case GamePromotion.double_boom:
                    DoubleBoomData doubleBoomData = _gameSession.Promotions.Get(GamePromotion.double_boom).GetData<DoubleBoomData>();
                    var doubleBoomTxt = String.Format(AppResources.Panels_Top_GetXYourLevelUpBonusWhenDoubleBoom,
                        doubleBoomData.multiplier.ToCommaSeparatedStringWithFractional(),
                        doubleBoomData.isEven ? AppResources.Panels_Top_EvenBoom_lower : AppResources.Panels_Top_OddBoom_lower);

                    _panel.ShowXpPopupOrangeTooltipDoubleBoom(tierTxt, doubleBoomTxt);
                    break;

                case GamePromotion.multiply_xp:
                    MultiplyXpData mulitplyXpData = _gameSession.Promotions.Get(GamePromotion.multiply_xp).GetData<MultiplyXpData>();
                    string multiplyXpText = String.Format(AppResources.Panels_Top_LevelUpFasterWithXp, mulitplyXpData.multiplier.ToCommaSeparatedStringWithFractional());
                    _panel.ShowXpPopupOrangeTooltipMultiplyXp(tierTxt, multiplyXpText);
                    break;

                case GamePromotion.none:
                case GamePromotion.piggy_seed:
                case GamePromotion.piggy_more_coins:
                    _panel.ShowXpPopupOrangeTooltipSimultaneously(tierTxt);
                    break;
            }

            _panel.InvalidateOpenXpTooltip(_gameSession.Experience, _gameSession.UserInfo.next_level_experience, _gameSession.UserInfo.level);
        }

        private void ShowBoostMeLevelBlastTooltip()
        {
            string tierTxt = String.Format(AppResources.Panels_Top_BoostMeToWin, _boostersService.LevelBlastMultiplier);
            _panel.ShowBoostMeLevelBlastTooltip(tierTxt);
        }

        /// <summary>
        /// Boost-me shows one level before a level whose last digit matches the possible level
        /// blast. For example, LastDigit 3 gives (3 + 9) % 10 = 2, so levels 2, 12, 42 and so on
        /// show it. It is never shown while level blast is already active or while the feature is
        /// off.
        /// </summary>
        private bool ShowLevelBlastBoostMe(long level)
        {
            bool show = !_boostersService.IsLevelBlastActive
                && _gameSession.IsFeatureEnabled(GameFeature.PromotionLevelBlastBoostMeUI)
                && level % 10 == (_boostersService.PossibleLevelBlast.LastDigit + 9) % 10;

            if (show)
            {
                ShowLevelBlastBoostMe();
                return true;
            }
            else
            {
                HideLevelBlastBoostMe();
                return false;
            }
        }

        private void ShowLevelBlastBoostMe()
        {
            _analytics.TrackUI("/boosters/level-blast/boost-me/");
            _isBoostMe = true;
            _panel.ShowLevelBlastBoostMe();
        }

        private void HideLevelBlastBoostMe()
        {
            _isBoostMe = false;
            // Resets the tooltip flag, so the boost-me tooltip in ShowTooltips can appear again
            // the next time boost-me is shown.
            _boostersService.MarkLevelBlastBoostMeTooltipShown(false);
            _panel.HideLevelBlastBoostMe();
        }

        private void PanelOnLevelBlastBoostMeClicked()
        {
            OnBoostMeClicked();
        }

        private async void OnBoostMeClicked()
        {
            _analytics.TrackUI("/boosters/level-blast/boost-me/clicked/");
            await OpenBoostersPaymentPage();
        }

        private Task OpenBoostersPaymentPage()
        {
            // Any location other than Lobby opens the payment page in the Game application state,
            // on the Boosters tab.
            ApplicationState state = PanelLocation == TopPanelController.Location.Lobby ? ApplicationState.Lobby : ApplicationState.Game;
            var result = _commandFactory.Get<OpenPaymentPageCommand>().Execute(
                this, TransactionSourceType.Boosters, state, PaymentPageTabs.Boosters);

            return result;
        }

        /// <summary>
        /// A new level can move the boost-me condition and promotion state, so the indications are
        /// rebuilt before the tooltips are evaluated again.
        /// </summary>
        private void OnLevelUp()
        {
            SetupIndications();
            ShowTooltips();
        }
	}
}
