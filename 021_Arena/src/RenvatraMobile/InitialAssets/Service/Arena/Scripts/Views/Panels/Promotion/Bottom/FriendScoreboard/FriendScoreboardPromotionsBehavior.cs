/*
 * Wraps another bottom panel promotions behavior and passes almost everything straight through to
 * it, adding one switch that can suppress tooltips. Events are forwarded through custom add and
 * remove accessors, so handlers attach to the inner behavior and are raised by it. The
 * tooltip-showing methods check ShowTooltips before forwarding, while badges, buttons, timers,
 * animations and all hide calls forward unconditionally. Only BonusCoinsAnimationType and the
 * tooltip flag are kept locally.
 */
using System;
using System.Threading.Tasks;
using Evtero;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Arena.Panels.Bonus.Coins;
using BRITEVEX.Arena.Panels.Promotion.Bottom;
using Evtero.Scene;

namespace BRITEVEX.Arena.FriendScoreboard
{
    public class FriendScoreboardPromotionsBehavior : IBottomPanelPromotionsBehavior
    {
        /// <summary>
        /// Must not be null, because each forwarded member dereferences it on every call.
        /// </summary>
        private readonly IBottomPanelPromotionsBehavior _bottomPanelPromotionsBehavior;

        /// <summary>
        /// Plain local property: the wrapper never passes this value to the inner behavior.
        /// </summary>
        public BonusCoinsAnimationType BonusCoinsAnimationType { get; set; }

        /// <summary>
        /// Starts true, so tooltips are allowed until a caller turns them off.
        /// </summary>
        private bool _showTooltips = true;

        public FriendScoreboardPromotionsBehavior(
            IBottomPanelPromotionsBehavior bottomPanelPromotionsBehavior)
        {
            _bottomPanelPromotionsBehavior = bottomPanelPromotionsBehavior;
        }

        public bool ShowTooltips
        {
            get => _showTooltips;
            // Turning tooltips off also hides the bonus and HR tooltips already shown; turning
            // them back on shows nothing and only lets later show calls through.
            set
            {
                _showTooltips = value;
                if (!value)
                {
                    HideToolTips();
                }
            }
        }

        /// <summary>
        /// Hides both tooltips on the inner behavior whatever ShowTooltips is.
        /// </summary>
        public void HideToolTips()
        {
            _bottomPanelPromotionsBehavior.HideBonusTooltip();
            _bottomPanelPromotionsBehavior.HideHrTooltip();
        }

        #region BoostMe

        /// <summary>
        /// Subscribing here is the same as subscribing to the inner behavior: the handler lives in
        /// the inner event list, and removal needs an equal delegate.
        /// </summary>
        public event Action BonanzaIndicationClicked
        {
            add => _bottomPanelPromotionsBehavior.BonanzaIndicationClicked += value;
            remove => _bottomPanelPromotionsBehavior.BonanzaIndicationClicked -= value;
        }

        public event Action StarDiceTimerClicked
        {
            add => _bottomPanelPromotionsBehavior.StarDiceTimerClicked += value;
            remove => _bottomPanelPromotionsBehavior.StarDiceTimerClicked -= value;
        }

        public event Action BoostMeVisualStateChanged
        {
            add => _bottomPanelPromotionsBehavior.BoostMeVisualStateChanged += value;
            remove => _bottomPanelPromotionsBehavior.BoostMeVisualStateChanged -= value;
        }

        public event Action BonanzaBoostMeClicked
        {
            add => _bottomPanelPromotionsBehavior.BonanzaBoostMeClicked += value;
            remove => _bottomPanelPromotionsBehavior.BonanzaBoostMeClicked -= value;
        }

        /// <summary>
        /// Read live from the inner behavior on each access, not cached.
        /// </summary>
        public bool IsBonanzaBoostMeShowed => _bottomPanelPromotionsBehavior.IsBonanzaBoostMeShowed;

        /// <summary>
        /// The BoostMe calls below forward their arguments unchanged; multipliers are not checked
        /// or rounded here.
        /// </summary>
        public void ShowBonanzaBadge(double multiplier)
        {
            _bottomPanelPromotionsBehavior.ShowBonanzaBadge(multiplier);
        }

        public void ShowBonanzaBadgeWithDoubleWhiteWedge(double multiplier, double whiteMultiplier)
        {
            _bottomPanelPromotionsBehavior.ShowBonanzaBadgeWithDoubleWhiteWedge(multiplier, whiteMultiplier);
        }

        public void HideBonanzaBadge()
        {
            _bottomPanelPromotionsBehavior.HideBonanzaBadge();
        }

        public void ShowBonanzaGiveYourMore(double multiplier)
        {
            _bottomPanelPromotionsBehavior.ShowBonanzaGiveYourMore(multiplier);
        }

        public void ShowBonanzaTodayOnlyWithDoubleWhiteWedge(double multiplier, double whiteMultiplier)
        {
            _bottomPanelPromotionsBehavior.ShowBonanzaTodayOnlyWithDoubleWhiteWedge(multiplier, whiteMultiplier);
        }

        public void ShowStarDiceGiveYourMore()
        {
            _bottomPanelPromotionsBehavior.ShowStarDiceGiveYourMore();
        }

        public void ShowStarDiceGiveYourMoreWithMultiplieSpecial(double multiplier)
        {
            _bottomPanelPromotionsBehavior.ShowStarDiceGiveYourMoreWithMultiplieSpecial(multiplier);
        }

        /// <summary>
        /// The isMegaBonusReady flag is passed through as is for both showing and hiding.
        /// </summary>
        public void ShowBonanzaBoostMeButton(bool isMegaBonusReady)
        {
            _bottomPanelPromotionsBehavior.ShowBonanzaBoostMeButton(isMegaBonusReady);
        }

        public void HideBonanzaBoostMeButton(bool isMegaBonusReady)
        {
            _bottomPanelPromotionsBehavior.HideBonanzaBoostMeButton(isMegaBonusReady);
        }

        public void UpdateBonanzaTimer(string time)
        {
            _bottomPanelPromotionsBehavior.UpdateBonanzaTimer(time);
        }

        public void ShowDoubleWhiteWedgesBadge()
        {
            _bottomPanelPromotionsBehavior.ShowDoubleWhiteWedgesBadge();
        }

        #endregion

        #region Bonus

        /// <summary>
        /// The Bonus-region events follow the same forwarding rule as the BoostMe ones, whether
        /// they use expression or block accessors.
        /// </summary>
        public event Action BonusClicked
        {
            add => _bottomPanelPromotionsBehavior.BonusClicked += value;
            remove => _bottomPanelPromotionsBehavior.BonusClicked -= value;
        }

        public event Action GetItNowBtnClicked
        {
            add => _bottomPanelPromotionsBehavior.GetItNowBtnClicked += value;
            remove => _bottomPanelPromotionsBehavior.GetItNowBtnClicked -= value;
        }

        public event Action HrPowerBtnClicked
        {
            add => _bottomPanelPromotionsBehavior.HrPowerBtnClicked += value;
            remove => _bottomPanelPromotionsBehavior.HrPowerBtnClicked -= value;
        }

        public event Action LottoTimerClicked
        {
            add { _bottomPanelPromotionsBehavior.LottoTimerClicked += value; }
            remove { _bottomPanelPromotionsBehavior.LottoTimerClicked -= value; }
        }

        public event Action HourlyBonusAnimationFinished
        {
            add { _bottomPanelPromotionsBehavior.HourlyBonusAnimationFinished += value; }
            remove { _bottomPanelPromotionsBehavior.HourlyBonusAnimationFinished -= value; }
        }

        public event Action RewardedVideosClicked
        {
            add => _bottomPanelPromotionsBehavior.RewardedVideosClicked += value;
            remove => _bottomPanelPromotionsBehavior.RewardedVideosClicked -= value;
        }

        /// <summary>
        /// Read from the inner behavior, so starting or stopping the animation through this wrapper
        /// affects the same state.
        /// </summary>
        public bool IsCoinsAnimationActive => _bottomPanelPromotionsBehavior.IsCoinsAnimationActive;

        public void HideBonusButton()
        {
            _bottomPanelPromotionsBehavior.HideBonusButton();
        }

        /// <summary>
        /// Returns the inner Task itself, so awaiting it waits for the inner behavior's work and
        /// sees its exceptions.
        /// </summary>
        public Task ShowRewardedVideoWatchButton(int durationMs, string description)
        {
            return _bottomPanelPromotionsBehavior.ShowRewardedVideoWatchButton(durationMs, description);
        }

        /// <summary>
        /// As with the video button, the inner Task is returned without wrapping.
        /// </summary>
        public Task SetTimerState(BonusModel bonusModel)
        {
            return _bottomPanelPromotionsBehavior.SetTimerState(bonusModel);
        }

        public Task SetBonusReady(BonusModel bonusModel)
        {
            return _bottomPanelPromotionsBehavior.SetBonusReady(bonusModel);
        }

        public void UpdateBonusTimer(TimeSpan timeSpan)
        {
            _bottomPanelPromotionsBehavior.UpdateBonusTimer(timeSpan);
        }

        /// <summary>
        /// Callers get the inner behavior's frame pulse, not a separate one.
        /// </summary>
        public IFramePulse FramePulse => _bottomPanelPromotionsBehavior.FramePulse;

        public void ShowHrBadge(bool enabled)
        {
            _bottomPanelPromotionsBehavior.ShowHrBadge(enabled);
        }

        public void ShowTurboBadge()
        {
            _bottomPanelPromotionsBehavior.ShowTurboBadge();
        }

        public void ShowSpecialBonusBadge(double multiplier)
        {
            _bottomPanelPromotionsBehavior.ShowSpecialBonusBadge(multiplier);
        }

        public void HideBonusBadge()
        {
            _bottomPanelPromotionsBehavior.HideBonusBadge();
        }

        /// <summary>
        /// Dropped silently when ShowTooltips is false; nothing is queued, so the tooltip does not
        /// appear later when tooltips are turned back on.
        /// </summary>
        public void ShowHrPowerReminderTooltip()
        {
            if (ShowTooltips)
            {
                _bottomPanelPromotionsBehavior.ShowHrPowerReminderTooltip();
            }
        }

        public void ShowGetBonusFasterTooltip()
        {
            if (ShowTooltips)
            {
                _bottomPanelPromotionsBehavior.ShowGetBonusFasterTooltip();
            }
        }

        public void HideHrTooltip()
        {
            _bottomPanelPromotionsBehavior.HideHrTooltip();
        }

        /// <summary>
        /// Gated like the other tooltip calls, while HideHrTooltip above is not gated, so hiding
        /// always works.
        /// </summary>
        public void ShowHrTooltip()
        {
            if (ShowTooltips)
            {
                _bottomPanelPromotionsBehavior.ShowHrTooltip();
            }
        }

        public void ShowSpecialBonusMultipliedTooltip(double multiplier)
        {
            if (ShowTooltips)
            {
                _bottomPanelPromotionsBehavior.ShowSpecialBonusMultipliedTooltip(multiplier);
            }
        }

        /// <summary>
        /// This tooltip is suppressed when ShowTooltips is false, unlike
        /// ShowPersonalVipSpecialBonusBadge, which takes the same percents and always forwards.
        /// </summary>
        public void ShowHrTooltipSpecialBonus(int percents)
        {
            if (ShowTooltips)
            {
                _bottomPanelPromotionsBehavior.ShowHrTooltipSpecialBonus(percents);
            }
        }

        public void ShowPersonalVipSpecialBonusBadge(int percents)
        {
            _bottomPanelPromotionsBehavior.ShowPersonalVipSpecialBonusBadge(percents);
        }

        /// <summary>
        /// Both Turbo tooltips pass multiplier, hours and sharing through unchanged once the
        /// ShowTooltips check passes.
        /// </summary>
        public void ShowTurboTooltip(double multiplier, double hours, bool sharing)
        {
            if (ShowTooltips)
            {
                _bottomPanelPromotionsBehavior.ShowTurboTooltip(multiplier, hours, sharing);
            }
        }

        public void ShowTurboTooltip2HrPower(double multiplier, double hours, bool sharing)
        {
            if (ShowTooltips)
            {
                _bottomPanelPromotionsBehavior.ShowTurboTooltip2HrPower(multiplier, hours, sharing);
            }
        }

        public void HideBonusTooltip()
        {
            _bottomPanelPromotionsBehavior.HideBonusTooltip();
        }

        public void HideBonusInfo()
        {
            _bottomPanelPromotionsBehavior.HideBonusInfo();
        }

        /// <summary>
        /// Forwarded for the inner behavior to set up; RunCoinsAnimation and StopCoinsAnimation
        /// below reach the same inner object.
        /// </summary>
        public void InitCoinsAnimation(UIControlV3 coinsAnimationPhaseOne, UIControlV3 coinsAnimationPhaseTwo,
            ContainerNode canvas)
        {
            _bottomPanelPromotionsBehavior.InitCoinsAnimation(coinsAnimationPhaseOne, coinsAnimationPhaseTwo, canvas);
        }

        public void RunCoinsAnimation()
        {
            _bottomPanelPromotionsBehavior.RunCoinsAnimation();
        }

        public void StopCoinsAnimation()
        {
            _bottomPanelPromotionsBehavior.StopCoinsAnimation();
        }

        public void AnimateBonusCollection()
        {
            _bottomPanelPromotionsBehavior.AnimateBonusCollection();
        }

        /// <summary>
        /// Not affected by ShowTooltips: the subscription is forwarded even while tooltips are off.
        /// </summary>
        public event Action HrTooltipShareBtnClicked
        {
            add => _bottomPanelPromotionsBehavior.HrTooltipShareBtnClicked += value;
            remove => _bottomPanelPromotionsBehavior.HrTooltipShareBtnClicked -= value;
        }

        /// <summary>
        ///     Enables or disables HR/Turbo bonus sharing events on UI
        /// </summary>
        public bool IsSharingEnabled
        {
            // Both the getter and the setter go straight to the inner behavior, so the wrapper
            // holds no copy of this flag.
            get => _bottomPanelPromotionsBehavior.IsSharingEnabled;
            set => _bottomPanelPromotionsBehavior.IsSharingEnabled = value;
        }

        #endregion
    }
}
