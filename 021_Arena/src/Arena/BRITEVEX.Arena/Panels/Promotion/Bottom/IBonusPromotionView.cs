/*
 * Bonus button view for the bottom panel. It raises click and animation-finished events; moves the
 * button between timer and ready states from a BonusModel; shows Hr, turbo and special bonus
 * badges and tooltips; and runs the coins animation. That animation takes two phase controls and a
 * canvas, and is then started and stopped separately.
 */
namespace BRITEVEX.Arena.Panels.Promotion.Bottom
{
    using System;
    using System.Threading.Tasks;
    using Evtero;
    using Evtero.Scene.V3;
    using SYDENOR.Common.UI;
    using BRITEVEX.Arena.Panels.Bonus.Coins;
    using BRITEVEX.Shared.Common.Model;

    public interface IBonusPromotionView
    {
        event Action BonusClicked;

        event Action GetItNowBtnClicked;

        event Action HrPowerBtnClicked;

        event Action LottoTimerClicked;

        event Action HourlyBonusAnimationFinished;

        event Action RewardedVideosClicked;

        bool IsCoinsAnimationActive { get; }

        void HideBonusButton();

        /// <summary>
        /// Returns a task, and the duration is an integer count of milliseconds.
        /// </summary>
        Task ShowRewardedVideoWatchButton(int durationMs, string description);

        /// <summary>
        /// Both take a BonusModel and return a task, covering the timer and ready states of the
        /// bonus button.
        /// </summary>
        Task SetTimerState(BonusModel bonusModel);

        Task SetBonusReady(BonusModel bonusModel);

        void UpdateBonusTimer(TimeSpan timeSpan);

        IFramePulse FramePulse { get; }

        /// <summary>
        /// enabled defaults to true, so calling ShowHrBadge with no argument passes true; the
        /// default is compiled into each call site.
        /// </summary>
        void ShowHrBadge(bool enabled = true);

        void ShowTurboBadge();

        /// <summary>
        /// The special bonus badge takes a double multiplier, while the personal VIP variant below
        /// takes whole percents.
        /// </summary>
        void ShowSpecialBonusBadge(double multiplier);

        void HideBonusBadge();

        void ShowPersonalVipSpecialBonusBadge(int percents);

        void ShowHrPowerReminderTooltip();

        void ShowGetBonusFasterTooltip();

        void HideHrTooltip();

        void ShowHrTooltip();

        void ShowSpecialBonusMultipliedTooltip(double multiplier);

        void ShowHrTooltipSpecialBonus(int percents);

        void ShowTurboTooltip(double multiplier, double hours, bool sharing);

        void ShowTurboTooltip2HrPower(double multiplier, double hours, bool sharing);

        void HideBonusTooltip();

        void HideBonusInfo();

        /// <summary>
        /// Settable, so the coins animation style can switch between Regular and SlotoClub.
        /// </summary>
        BonusCoinsAnimationType BonusCoinsAnimationType { get; set; }

        void InitCoinsAnimation(
            UIControlV3 coinsAnimationPhaseOne,
            UIControlV3 coinsAnimationPhaseTwo,
            ContainerNode canvas);

        void RunCoinsAnimation();

        void StopCoinsAnimation();

        void AnimateBonusCollection();
    }
}
