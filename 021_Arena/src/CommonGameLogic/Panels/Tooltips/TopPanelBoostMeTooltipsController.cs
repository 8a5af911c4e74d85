/*
 * Decides whether the top panel shows a booster offer tooltip and, if it does, shows it with
 * computed reward numbers. OnStart subscribes to the jackpot-enabled event and OnStop drops that
 * subscription. The flag that event sets blocks the tooltip from then on. ShowTooltips checks
 * eligibility through CanShowBoostMe and the level stored in BoostersSettings, then records the
 * current level. ShowBoostMeTooltip then reads the booster and the next-level reward from
 * GameSession and passes them to the view.
 */
using System;
using EventBus;
using EventBus.Extensions;
using Evtero.Ext;
using BRITEVEX.Analytics;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Boosters.API.Service;
using BRITEVEX.Shared.Boosters;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Settings;
using IOverlayFactory = SYDENOR.Common.View.IOverlayFactory;

namespace BRITEVEX.Arena.Panels.Tooltips
{
    using ICommandFactory = BRITEVEX.AutofacExtensions.Factories.ICommandFactory;
    using Boosters = BRITEVEX.Boosters;
    public class TopPanelBoostMeTooltipsController : TopPanelTooltipsControllerBase
    {
        private readonly IBoostersService _boostersService;
        private readonly BoostersSettings _boostersSettings;
        private readonly IEventBusSubscriber _eventBusSubscriber;
        /// <summary>
        /// Set only by OnJackpotEnabled and never cleared here, so it survives OnStop and a later
        /// OnStart.
        /// </summary>
        private bool _jackpotEnabled;
        private IDisposable _subscription;

        public TopPanelBoostMeTooltipsController(FaceliftTopPanelTooltips tooltipsView, PromoSettings promoSettings,
            ICommandFactory commandFactory, IOverlayFactory overlayFactory, RenvatraAnalytics analytics,
            IBoostersService boostersService,
            BoostersSettings boostersSettings, GameSession gameSession, IEventBusSubscriber eventBusSubscriber) :
            base(tooltipsView, promoSettings, commandFactory, overlayFactory, analytics, gameSession)
        {
            _boostersService = boostersService;
            _boostersSettings = boostersSettings;
            _eventBusSubscriber = eventBusSubscriber;
        }

        protected override void OnInitialize()
        {
        }

        protected override void OnStart()
        {
            _subscription = _eventBusSubscriber.SubscribeSimple(
                "SM.Jackpots", "JackpotEnabled", OnJackpotEnabled);
        }

        protected override void OnStop()
        {
            _subscription.DisposeIfNotNull();
        }

        protected override void OnDispose()
        {
        }

        public override bool ShowTooltips()
        {
            // Comparing against the stored level limits the tooltip to once per level. The level
            // is written before the tooltip is shown, so a second call on the same level returns
            // false.
            var tooltipAlreadyShownOnCurrentLevel =
                (int) _boostersSettings.LevelBoomBoostMeTooltipShownOnLevel == GameSession.UserInfo.level;

            if (CanShowBoostMe() && !tooltipAlreadyShownOnCurrentLevel)
            {
                _boostersSettings.LevelBoomBoostMeTooltipShownOnLevel.Value = GameSession.UserInfo.level;
                ShowBoostMeTooltip();
                return true;
            }

            return false;
        }

        private void OnJackpotEnabled()
        {
            _jackpotEnabled = true;
        }

        private bool CanShowBoostMe()
        {
            // All four conditions must hold. Example: level 47 gives 47 % 10 = 7, so the tooltip
            // is eligible only if the configured last-digit list contains 7 and 47 is at or above
            // the start level.
            return !_boostersService.IsLevelBoomActive &&
                   GameSession.UserInfo.level >= _boostersSettings.LevelBoomShowBoostMeStartLevel &&
                   !_jackpotEnabled &&
                   _boostersSettings.LevelBoomShowBoostMeLevelLastDigit.Contains(GameSession.UserInfo.level % 10);
        }

        private void ShowBoostMeTooltip()
        {
            var levelBoomBooster = _boostersService.PossibleBoosters.Get<Boosters.API.Model.Boosters.LevelBoomBooster>();
            var reward = GameSession.UserRewards.nextLevelReward;
            var rewardMultiplier = GameSession.UserRewards.nextLevelRewardMultiplier;
            // Splits the reward into one unit per multiplier step. When the multiplier is zero or
            // less, the whole reward is used instead, which avoids dividing by zero.
            var rewardPerUnitMultiplier = rewardMultiplier > 0
                ? reward/rewardMultiplier
                : reward;

            // Example of the shown value: reward 300 with multiplier 3 gives 100 per unit, and a
            // booster multiplier of 2 then gives (2 + 3) * 100 = 500.
            TooltipsView.ShowBoostMeLevelBoomTooltip((levelBoomBooster.Multiplier + rewardMultiplier) * (rewardPerUnitMultiplier),
                reward,
                levelBoomBooster.SecondMultiplier);
        }

        public override void HideTooltips()
        {
            TooltipsView.HideXpTooltip();
        }
    }
}
