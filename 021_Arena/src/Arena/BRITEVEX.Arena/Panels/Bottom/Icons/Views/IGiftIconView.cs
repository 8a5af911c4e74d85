/*
 * Gift icon view combining the gift promotion badges and tooltips with cashback and golden bonus
 * indication. It raises click and count-updated events, exposes its scene node and gift count, and
 * takes the gift, bonus, special bonus, promo code and video ad counters as separate integers.
 */
namespace BRITEVEX.Arena.Panels.Bottom.Icons.Views
{
    using System;

    using Evtero.Scene.V3;

    using BRITEVEX.Arena.Panels.Promotion.Bottom;
    using BRITEVEX.Shared.Cashback;
    using BRITEVEX.SlotoCards.GoldenBonus;

    public interface IGiftIconView : 
        IGiftPromotionView, 
        IGiftPromotionTooltipsView, 
        IBottomPanelGiftPromotionsView, 
        ICashbackIndication, 
        IGoldenBonusIndication
    {
        event Action GiftsButtonClicked;

        event Action GiftsCountUpdated;

        int GiftsCount { get; }

        void UpdateGiftCounter(int giftsCount, int bonusesCount, int specialBonusesCount, int promoCodesCount, int videoAdsCount);

        AbstractNode IconNode { get; }
    }
}
