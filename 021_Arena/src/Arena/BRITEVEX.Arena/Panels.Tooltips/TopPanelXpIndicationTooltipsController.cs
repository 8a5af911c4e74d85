/*
 * Shows the XP tooltip when the top-panel XP indicator is clicked. The tooltip variant depends on
 * the current XP promotion and on whether the Level Boom booster is active. Two lookup tables map
 * each promotion, with None as the fallback, to a display method. The method reads promotion data
 * from the session, builds the rounded multipliers or combined boosts, and calls the matching view
 * method. The tooltip is hidden when a spin starts, when a level-up starts, and after a share. XP
 * progress changes keep the shown numbers current. Subscriptions and view events exist only
 * between OnStart and OnStop.
 */
using System;
using System.Collections.Generic;
using EventBus.Extensions;
using Evtero.Ext;
using SYDENOR.Common.View;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.EventStreaming.Events;
using BRITEVEX.Boosters.API.Service;
using BRITEVEX.Contracts.Arena;
using BRITEVEX.Contracts.SocialNetwork;
using BRITEVEX.Contracts.UserInfo;
using BRITEVEX.Promotions.Model;
using BRITEVEX.Sharing.API.Command;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Settings;
using BRITEVEX.Shared.SlotoClub.Model;
using BRITEVEX.Shared.SlotoClub.Model.Interfaces;
using BRITEVEX.TextResources;
using SM.StaticAssetsLoadingSettings;

namespace BRITEVEX.Arena.Panels.Tooltips
{
    using Boosters = BRITEVEX.Boosters;
    // ReSharper disable once ClassNeverInstantiated.Global
    public class TopPanelXpIndicationTooltipsController : TopPanelTooltipsControllerBase
    {
        private readonly IBoostersService _boostersService;
        private readonly IUserInfoProvider _userInfoProvider;
        private readonly EventBus.IEventBusSubscriber _eventBusSubscriber;
        private readonly IInnerCircleAvailableSettings _innerCircleAvailableSettings;

        /// <summary>
        /// The table used when Level Boom is not active. A promotion that is missing or disabled
        /// falls back to the None entry, the plain XP tooltip.
        /// </summary>
        private readonly Dictionary<GamePromotion, System.Action> _xpTooltipActions;
        /// <summary>
        /// The table used while Level Boom is active. Each entry combines the booster with the
        /// active promotion.
        /// </summary>
        private readonly Dictionary<GamePromotion, System.Action> _levelBoomTooltipActions;

        /// <summary>
        /// Created in OnStart and disposed in OnStop, so OnStop must follow an OnStart.
        /// </summary>
        private System.IDisposable[] _subscriptions;
        
        public TopPanelXpIndicationTooltipsController(FaceliftTopPanelTooltips tooltipsView, 
                                                      IBoostersService boostersService, 
                                                      PromoSettings promoSettings, 
                                                      RenvatraAnalytics analytics, 
                                                      ICommandFactory commandFactory, 
                                                      IOverlayFactory overlayFactory, 
                                                      GameSession gameSession, 
                                                      IUserInfoProvider userInfoProvider, 
                                                      ShareCommandProxy shareCommandProxy, 
                                                      ISocialNetworkProfileProvider socialNetworkProfileProvider,
                                                      EventBus.IEventBusSubscriber eventBusSubscriber, 
                                                      IInnerCircleAvailableSettings innerCircleAvailableSettings)
            : base(tooltipsView, promoSettings, commandFactory, overlayFactory, analytics, gameSession, shareCommandProxy, socialNetworkProfileProvider)
        {
            _boostersService = boostersService;
            _userInfoProvider = userInfoProvider;
            _eventBusSubscriber = eventBusSubscriber;
            _innerCircleAvailableSettings = innerCircleAvailableSettings;

            _xpTooltipActions = new Dictionary<GamePromotion, System.Action>
            {
                {GamePromotion.LevelBlast, ShowLevelBlastTooltip},
                {GamePromotion.DoubleBoom, ShowDoubleBoomTooltip},
                {GamePromotion.MultiplyXp, ShowMultiplyXpTooltip},
                {GamePromotion.None, ShowRegularXpTooltip}
            };

            _levelBoomTooltipActions = new Dictionary<GamePromotion, System.Action>
            {
                {GamePromotion.LevelBlast, ShowLevelBoomWithLevelBlastTooltip},
                {GamePromotion.DoubleBoom, ShowLevelBoomWithDoubleBoomTooltip},
                {GamePromotion.MultiplyXp, ShowLevelBoomWithMultiplyXpTooltip},
                {GamePromotion.None, ShowRegularLevelBoomTooltip}
            };

        }

        bool InnerCircleEnabled => _innerCircleAvailableSettings.IsAvailable;

        protected override void OnInitialize()
        {
        }

        protected override void OnStart()
        {
            TooltipsView.ShareXpClicked += HandleShareClicked;
            _userInfoProvider.ProgressChanged += HandleXpChanged;

            // An XP click opens the tooltip. A spin start or a level-up start closes it; the level
            // value from the level-up event is ignored.
            _subscriptions = new[]
            {
                _eventBusSubscriber.SubscribeSimple("SM.Arena:TopPanel", "TopPanelXpClicked", HandleXpClicked),
                _eventBusSubscriber.SubscribeSimple("SM.Machines:MachinesActivity", "SpinStarted", HideTooltips),
                _eventBusSubscriber.Subscribe<int>("SM.Machines:LevelUp", "LevelUpStarted", lvl => HideTooltips())
            };
        }

        protected override void OnStop()
        {
            _subscriptions.DisposeAll();
            TooltipsView.ShareXpClicked -= HandleShareClicked;
            _userInfoProvider.ProgressChanged -= HandleXpChanged;
        }

        protected override void OnDispose()
        {
        }

        /// <summary>
        /// Is async void, so the event invoker does not await it. HideTooltips runs after the share
        /// finishes, including when the base share method returned early because the controller
        /// stopped.
        /// </summary>
        async void HandleShareClicked()
        {
            await SharePromotion(PromotionsState.PromoXp);
            HideTooltips();
        }

        void HandleXpChanged()
        {
            UpdateTooltipsXpInfo();
        }

        void HandleXpClicked()
        {
            Analytics.LogEvent(ES.Event("LOBBY_EXPERINCE_LEVEL_CLICK"));
            // The Level Boom state is checked on every click, so the same promotion can produce
            // different tooltips over time.
            ShowTooltip(_boostersService.IsLevelBoomActive ? _levelBoomTooltipActions : _xpTooltipActions);
        }

        void ShowTooltip(Dictionary<GamePromotion, System.Action> tooltipActions)
        {
            // The promotion stored in the top-panel state is used only while the session reports
            // it as enabled. For example, a disabled LevelBlast falls back to None and shows the
            // regular tooltip.
            var promoType = PromotionsState.PromoXp;
            if (!GameSession.Promotions.IsEnabled(promoType))
            {
                promoType = GamePromotion.None;
            }

            System.Action action;
            // A promotion type outside the four table keys shows nothing and does not update the
            // XP info.
            if (tooltipActions.TryGetValue(promoType, out action))
            {
                action();
                // Fills in XP-to-next-level and the next reward right after the tooltip opens,
                // because the display methods do not set them.
                UpdateTooltipsXpInfo();
            }
        }

        void ShowLevelBlastTooltip()
        {
            // Sharing is offered only when this promotion was never recorded as shared and sharing
            // is enabled for this start.
            var shareEnable = !PromoSettings.SharedPromotions.Contains(PromotionsState.PromoXp) && SharingEnabled;
            var levelBlast = GameSession.Promotions.Get(GamePromotion.LevelBlast).GetData<LevelBlastData>();
            // Multipliers below 10 keep one decimal, rounded half away from zero: 2.25 becomes
            // 2.3. Multipliers of 10 and above lose their fraction: 12.7 becomes 12.
            var boostMultiplier = levelBlast.multiplier < 10 ? Math.Round(levelBlast.multiplier, 1, MidpointRounding.AwayFromZero) : Math.Floor(levelBlast.multiplier);
            // The 0.001 margin treats a multiplier of about 1 as no boost. A value of 1.0 gives an
            // empty text; 2.3 gives the lower-cased Letter_X resource followed by the formatted
            // 2.3.
            var boostText = boostMultiplier > 1.001 ? AppResources.Letter_X.ToLower() + boostMultiplier.ToCommaSeparatedStringWithFractional() : string.Empty;
            // Only the last digit of the blast level is passed, so level 47 gives 7.
            TooltipsView.ShowLevelBlastTooltip(shareEnable, boostText, levelBlast.level % 10);
            TrackUi(GamePromotion.LevelBlast);
        }

        void ShowDoubleBoomTooltip()
        {
            var doubleBoom = GameSession.Promotions.Get(GamePromotion.DoubleBoom).GetData<DoubleBoomData>();
            // Uses the same rounding rule as LevelBlast: one decimal below 10, whole numbers from
            // 10.
            var multiplier = doubleBoom.multiplier < 10 ? Math.Round(doubleBoom.multiplier, 1, MidpointRounding.AwayFromZero) : Math.Floor(doubleBoom.multiplier);
            TooltipsView.ShowDoubleBoomTooltip(multiplier.ToCommaSeparatedStringWithFractional(), doubleBoom.isEven);
        }

        void ShowMultiplyXpTooltip()
        {
            var shareEnable = !PromoSettings.SharedPromotions.Contains(PromotionsState.PromoXp) && SharingEnabled;
            var multiplyXp = GameSession.Promotions.Get(GamePromotion.MultiplyXp).GetData<MultiplyXpData>();

            // The checks run in a fixed order: a "vip_xp" MultiplyXp first (Inner Circle or VIP
            // tooltip), then SlotoClub membership, then the plain multiplier tooltip. Only the
            // plain branch uses the rounded multiplier; the others show AdditionalPercents.
            if (GameSession.Promotions.IsEnabled(GamePromotion.MultiplyXp, "vip_xp"))
            {
                if (InnerCircleEnabled) 
                {
                    TooltipsView.ShowXpInnerCircleTooltip(multiplyXp.AdditionalPercents);
                } 
                else 
                {
                    TooltipsView.ShowVipXpTooltip(shareEnable, multiplyXp.AdditionalPercents);
                }
            }
            else if (GameSession.SlotoClubModelRepository.InClub)
            {
                TooltipsView.ShowSlotoClubMultiplyXpTooltip(multiplyXp.AdditionalPercents);
            } 
            else 
            {
                var multiplier = multiplyXp.multiplier < 10 ? Math.Round(multiplyXp.multiplier, 1, MidpointRounding.AwayFromZero) : Math.Floor(multiplyXp.multiplier);
                TooltipsView.ShowMultiplyXpTooltip(shareEnable, multiplier);
            }
            // The impression is tracked for all three MultiplyXp variants.
            TrackUi(GamePromotion.MultiplyXp);
        }

        void ShowRegularXpTooltip()
        {
            TooltipsView.ShowXpTooltip();
        }

        void ShowLevelBoomWithLevelBlastTooltip()
        {
            var levelBoom = _boostersService.Boosters.Get<Boosters.API.Model.Boosters.LevelBoomBooster>();
            var levelBlast = GameSession.Promotions.Get(GamePromotion.LevelBlast).GetData<LevelBlastData>();

            // When the blast level's last digit matches the Level Boom digit, only the blast
            // multiplier is shown. Otherwise the two are added: a blast multiplier of 2 with a
            // SecondMultiplier of 3 is shown as 5, with the blast digit.
            if (levelBlast.level % 10 == levelBoom.LastDigit)
            {
                TooltipsView.ShowLevelBoomTooltip(levelBoom, levelBlast.multiplier);
            }
            else
            {
                var boostMultiplier = (levelBlast.multiplier + levelBoom.SecondMultiplier).ToCommaSeparatedStringWithFractional();
                TooltipsView.ShowLevelBoomWithLevelBlast(levelBoom, boostMultiplier, levelBlast.level % 10);
            }
        }

        void ShowLevelBoomWithDoubleBoomTooltip()
        {
            var levelBoom = _boostersService.Boosters.Get<Boosters.API.Model.Boosters.LevelBoomBooster>();
            var doubleBoom = GameSession.Promotions.Get(GamePromotion.DoubleBoom).GetData<DoubleBoomData>();
            
            // == binds tighter than ^, so the result is true when the Level Boom digit's parity
            // matches the promotion's: digit 4 with isEven true gives false ^ true = true, so the
            // base is the multiplier. Digit 3 with isEven true gives true ^ true = false, so the
            // base is 0.
            var baseMultiplier = levelBoom.LastDigit % 2 == 1 ^ doubleBoom.isEven ? doubleBoom.multiplier : 0;
            // The bonus is always the sum of the DoubleBoom multiplier and the booster's
            // SecondMultiplier, whatever the parity.
            var bonusMultiplier = (doubleBoom.multiplier + levelBoom.SecondMultiplier).ToCommaSeparatedStringWithFractional();
            TooltipsView.ShowLevelBoomWithDoubleBoom(levelBoom, baseMultiplier, bonusMultiplier, doubleBoom.isEven);
        }

        void ShowLevelBoomWithMultiplyXpTooltip()
        {
            var levelBoom = _boostersService.Boosters.Get<Boosters.API.Model.Boosters.LevelBoomBooster>();
            var multiplyXp = GameSession.Promotions.Get(GamePromotion.MultiplyXp).GetData<MultiplyXpData>();
            TooltipsView.ShowLevelBoomWithMultiplyXp(levelBoom, multiplyXp.multiplier.ToCommaSeparatedStringWithFractional());
        }

        void ShowRegularLevelBoomTooltip()
        {
            var levelBoom = _boostersService.Boosters.Get<Boosters.API.Model.Boosters.LevelBoomBooster>();
            // Passes 0 as the extra multiplier because no XP promotion applies.
            TooltipsView.ShowLevelBoomTooltip(levelBoom, 0);
        }

        void UpdateTooltipsXpInfo()
        {
            // Takes XpToNextLevel and NextLevelReward straight from the user-info provider on
            // every call. It runs after each shown tooltip and each progress change.
            TooltipsView.UpdateXpInfo(_userInfoProvider.XpToNextLevel, _userInfoProvider.NextLevelReward);
        }

        /// <summary>
        /// Closes only the XP tooltip; the piggy tooltips on the shared view are left alone.
        /// </summary>
        public override void HideTooltips()
        {
            TooltipsView.HideXpTooltip();
        }
    }
}
