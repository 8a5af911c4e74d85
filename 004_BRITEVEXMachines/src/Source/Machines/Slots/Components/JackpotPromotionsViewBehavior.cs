/*
 * Promotion view for the jackpot screen. It wraps another view and acts as every promotion
 * sub-view itself, so callers reach the sub-views through it. Most calls are empty and have no
 * visible effect. These go through to the wrapped view: the level boom badge and its update, the
 * boost-me click event, sale and special changes, the personal offer event, and level rush
 * indication. The level rush rally view is handed out straight from the wrapped view.
 */
using System;
using JetBrains.Annotations;
using BRITEVEX.Promotions.Contracts.View;

namespace BRITEVEX.Machines.Jackpot
{
    public class JackpotPromotionsViewBehavior : IPromotionsView, IPiggyPromotionView, IXpPromotionView, ISRPromotionView, ILevelPromotionView, ISalePromotionView, ILevelRushPromotionView
    {
        private readonly IPromotionsView _view;

        public JackpotPromotionsViewBehavior([NotNull] IPromotionsView view)
        {
            _view = view;
        }

        /// <summary>
        /// Each sub-view property returns this object, so calls land on the filtering methods below
        /// rather than on the wrapped sub-views.
        /// </summary>
        public IPiggyPromotionView PiggyPromotionView { get { return this; } }

        public IXpPromotionView XpPromotionView { get { return this; } }

        public ISRPromotionView SRPromotionView { get { return this; } }

        public ILevelPromotionView LevelPromotionView { get { return this; } }

        public ISalePromotionView SalePromotionView { get { return this; } }

        public ILevelRushPromotionView LevelRushPromotionView { get { return this; } }

        public ILevelRushRallyPromotionView LevelRushRallyPromotionView { get { return _view.LevelRushRallyPromotionView; } }

        /// <summary>
        /// Piggy badge calls are accepted and ignored on this view.
        /// </summary>
        public void UpdatePiggyBadgeMoreCoinsPercentage(double coinsPercentage)
        {
        }

        public void ShowPiggyDayBadge()
        {
        }

        public void ShowPiggyHappyHourBadge()
        {
        }

        public void HidePiggyBadge()
        {
        }

        /// <summary>
        /// XP, status boost and SR badge calls are ignored as well.
        /// </summary>
        public void SetXpProgressColor(XpProgressColor color)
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

        /// <summary>
        /// Handlers are attached to the wrapped view's level promotion view, so that view raises
        /// the event.
        /// </summary>
        public event Action LevelBoomBoostMeClicked
        {
            add { _view.LevelPromotionView.LevelBoomBoostMeClicked += value; }
            remove { _view.LevelPromotionView.LevelBoomBoostMeClicked -= value; }
        }

        /// <summary>
        /// Multiply and level-up badges are not shown here; only the level boom badge is forwarded.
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

        public void ShowLevelUpBadge()
        {
        }

        public void ShowLevelBoomBadge()
        {
            _view.LevelPromotionView.ShowLevelBoomBadge();
        }

        public void UpdateLevelBoomBadge(string text)
        {
            _view.LevelPromotionView.UpdateLevelBoomBadge(text);
        }

        /// <summary>
        /// Boost-me badge and star calls are ignored, while the click event above is still
        /// forwarded.
        /// </summary>
        public void ShowLevelBoomBoostMeBadge()
        {
        }

        public void ShowLevelBoomBoostMeStar()
        {
        }

        public void HideLevelBoomBoostMeBadge()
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
        /// Subscriptions pass through to the wrapped sale view, which raises the event.
        /// </summary>
        public event Action PersonalOfferCompleted
        {
            add { _view.SalePromotionView.PersonalOfferCompleted += value; }
            remove { _view.SalePromotionView.PersonalOfferCompleted -= value; }
        }

        /// <summary>
        /// After forwarding, the sale button is reset to its default through the wrapped view.
        /// ChangeSpecial does the same for the special button.
        /// </summary>
        public void ChangeSale(bool isSale)
        {
            _view.SalePromotionView.ChangeSale(isSale);
            SetSaleBtnDefault();
        }
        public void ChangeSpecial(bool isSpecial)
        {
            _view.SalePromotionView.ChangeSpecial(isSpecial);
            SetSpecialBtnDefault();
        }

        /// <summary>
        /// Drink-on-us, Mgap and new-badge flags have no effect on this view.
        /// </summary>
        public void SetDrinkOnUs(bool isDrinkOnUs)
        {
        }

        public void SetMgap(bool isMgap)
        {
        }

        public void SetNewBadge(bool isNewIndication)
        {
        }

        public void SetSpecialBtnDefault()
        {
            _view.SalePromotionView.SetSpecialBtnDefault();
        }

        public void SetSaleBtnDefault()
        {
            _view.SalePromotionView.SetSaleBtnDefault();
        }


        /// <summary>
        /// Level rush click handlers and the indication calls below go straight to the wrapped
        /// level rush view.
        /// </summary>
        public event Action RushIndicationClicked
        {
            add { _view.LevelRushPromotionView.RushIndicationClicked += value; }
            remove { _view.LevelRushPromotionView.RushIndicationClicked -= value; }
        }

        public void ShowLevelRushIndication(bool isShowAnimation)
        {
            _view.LevelRushPromotionView.ShowLevelRushIndication(isShowAnimation);
        }

        public void HideLevelRushIndication()
        {
            _view.LevelRushPromotionView.HideLevelRushIndication();
        }

        public void UpdateLevelsToFinish(int levelsToFinish)
        {
            _view.LevelRushPromotionView.UpdateLevelsToFinish(levelsToFinish);
        }

        public void UpdateTimeLeft(string timeLeft)
        {
            _view.LevelRushPromotionView.UpdateTimeLeft(timeLeft);
        }
    }
}
