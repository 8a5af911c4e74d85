/*
 * Implements the promotions view and its piggy, XP, SR, level, sale, level-rush and rally sub-view
 * interfaces with members that do nothing. Every sub-view property returns this same object, so
 * callers can reach any sub-view method without null checks. No call changes state or shows
 * anything.
 */
using System;
using BRITEVEX.Promotions.Contracts.View;

namespace BRITEVEX.Arena.Panels.Promotion.Behaviors
{
    public class NoPromotionsViewBehavior : IPromotionsView, IPiggyPromotionView, IXpPromotionView, ISRPromotionView, ILevelPromotionView, ISalePromotionView, ILevelRushPromotionView, ILevelRushRallyPromotionView
    {
        /// <summary>
        /// Each sub-view getter returns this instance, so all of them share one object and one set
        /// of events.
        /// </summary>
        public IPiggyPromotionView PiggyPromotionView => this;

        public IXpPromotionView XpPromotionView => this;

        public ISRPromotionView SRPromotionView => this;

        public ILevelPromotionView LevelPromotionView => this;

        public ISalePromotionView SalePromotionView => this;

        public ILevelRushPromotionView LevelRushPromotionView => this;

        public ILevelRushRallyPromotionView LevelRushRallyPromotionView => this;

        /// <summary>
        /// None of these events is raised in this class; the first three stay null until a handler
        /// subscribes.
        /// </summary>
        public event Action PersonalOfferCompleted;
        public event Action LevelBoomBoostMeClicked;
        public event Action RushIndicationClicked;
        /// <summary>
        /// Starts as an empty delegate, so invoking it with no subscribers would not throw, unlike
        /// the three events above.
        /// </summary>
        public event Action RushRallyIndicationClicked = delegate { };

        /// <summary>
        /// Every method below ignores its arguments and returns at once, so calls such as
        /// UpdateLevelsToFinish or SetRallyProgressActivity change no state.
        /// </summary>
        public void HidePiggyBadge()
        {
        }

        public void ShowPiggyDayBadge()
        {
        }

        public void UpdatePiggyBadgeMoreCoinsPercentage(double coinsPercentage)
        {
        }

        public void ShowPiggyHappyHourBadge()
        {
        }

        public void HideLevelBoomBoostMeStar()
        {
        }

        public void HideLevelPromoBadge()
        {
        }

        public void ShowSlotoClubMultiplyXpBadge()
        {
        }

        /// <summary>
        /// Multipliers, percentages and texts passed to the badge methods are neither validated nor
        /// stored.
        /// </summary>
        public void ShowMultiplyXpBadge(double multiplier)
        {
        }

        public void ShowMultiplyXpVipBadge(int additionalPercents)
        {
        }

        public void ShowDoubleBoomBadge(string promotionText)
        {
        }

        public void ShowStatusBoostBadge()
        {
        }

        public void ShowDoubleSPBadge()
        {
        }

        public void HideSRBadge()
        {
        }

        public void SetXpProgressColor(XpProgressColor color)
        {
        }

        public void ShowLevelBoomBadge()
        {
        }

        public void UpdateLevelBoomBadge(string text)
        {
        }

        public void ShowLevelBoomBoostMeBadge()
        {
        }

        public void ShowLevelBoomBoostMeStar()
        {
        }

        public void HideLevelBoomBoostMeBadge()
        {
        }

        public void ShowLevelUpBadge()
        {
        }

        public void ChangeSale(bool isSale)
        {
        }

        public void ChangeSpecial(bool isSpecial)
        {
        }

        public void SetDrinkOnUs(bool isDrinkOnUs)
        {
        }

        public void SetMgap(bool isDrinkOnUs)
        {
        }

        public void SetNewBadge(bool isNewIndication)
        {
        }

        public void SetSpecialBtnDefault()
        {
        }

        public void SetSaleBtnDefault()
        {
        }

        public void ShowLevelRushIndication(bool withAnimation)
        {
        }

        public void HideLevelRushIndication()
        {
        }

        public void UpdateLevelsToFinish(int levelsToFinish)
        {
        }

        public void UpdateTimeLeft(string timeLeft)
        {
        }

        public void ShowLevelRushRallyIndication(bool isShowAnimation)
        {
        }

        public void HideLevelRushRallyIndication()
        {
        }

        public void UpdateLevelsToFinishRally(int levelsToFinish)
        {
        }

        public void SetLevelRashRallyProgress(float progress)
        {
        }

        public void SetLevelRushRallyTimer(string timerStr)
        {
        }

        public void SetRallyProgressActivity(bool enabled)
        {
        }
    }
}
