namespace BRITEVEX.Arena.Panels.Promotion.Bottom
{
    using System;
    using System.Threading.Tasks;
    using Evtero;
    using Evtero.Scene.V3;
    using SYDENOR.Common.UI;
    using BRITEVEX.Arena.Panels.Bonus.Coins;
    using BRITEVEX.Shared.Common.Model;

    // The bottom panel's promotions (boost me, bonus, tooltips) as one view: IFriendScoreboardView is one,
    // FriendScoreboardPromotionsBehavior wraps one and forwards these members to it.
    public interface IBottomPanelPromotionsBehavior
    {
        BonusCoinsAnimationType BonusCoinsAnimationType { get; set; }

        event Action BonanzaIndicationClicked;

        event Action StarDiceTimerClicked;

        event Action BoostMeVisualStateChanged;

        event Action BonanzaBoostMeClicked;

        bool IsBonanzaBoostMeShowed { get; }

        void ShowBonanzaBadge(double multiplier);

        void ShowBonanzaBadgeWithDoubleWhiteWedge(double multiplier, double whiteMultiplier);

        void HideBonanzaBadge();

        void ShowBonanzaGiveYourMore(double multiplier);

        void ShowBonanzaTodayOnlyWithDoubleWhiteWedge(double multiplier, double whiteMultiplier);

        void ShowStarDiceGiveYourMore();

        void ShowStarDiceGiveYourMoreWithMultiplieSpecial(double multiplier);

        void ShowBonanzaBoostMeButton(bool isMegaBonusReady);

        void HideBonanzaBoostMeButton(bool isMegaBonusReady);

        void UpdateBonanzaTimer(string time);

        void ShowDoubleWhiteWedgesBadge();

        event Action BonusClicked;

        event Action GetItNowBtnClicked;

        event Action HrPowerBtnClicked;

        event Action LottoTimerClicked;

        event Action HourlyBonusAnimationFinished;

        event Action RewardedVideosClicked;

        bool IsCoinsAnimationActive { get; }

        void HideBonusButton();

        Task ShowRewardedVideoWatchButton(int durationMs, string description);

        Task SetTimerState(BonusModel bonusModel);

        Task SetBonusReady(BonusModel bonusModel);

        void UpdateBonusTimer(TimeSpan timeSpan);

        IFramePulse FramePulse { get; }

        void ShowHrBadge(bool enabled);

        void ShowTurboBadge();

        void ShowSpecialBonusBadge(double multiplier);

        void HideBonusBadge();

        void ShowHrPowerReminderTooltip();

        void ShowGetBonusFasterTooltip();

        void HideHrTooltip();

        void ShowHrTooltip();

        void ShowSpecialBonusMultipliedTooltip(double multiplier);

        void ShowHrTooltipSpecialBonus(int percents);

        void ShowPersonalVipSpecialBonusBadge(int percents);

        void ShowTurboTooltip(double multiplier, double hours, bool sharing);

        void ShowTurboTooltip2HrPower(double multiplier, double hours, bool sharing);

        void HideBonusTooltip();

        void HideBonusInfo();

        void InitCoinsAnimation(UIControlV3 coinsAnimationPhaseOne, UIControlV3 coinsAnimationPhaseTwo, ContainerNode canvas);

        void RunCoinsAnimation();

        void StopCoinsAnimation();

        void AnimateBonusCollection();

        event Action HrTooltipShareBtnClicked;

        bool IsSharingEnabled { get; set; }
    }
}
