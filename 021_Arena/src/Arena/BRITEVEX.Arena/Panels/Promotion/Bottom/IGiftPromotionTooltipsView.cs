/*
 * Gift tooltip view: jumbo tooltips with a sharing flag and text, a free coins tooltip, a mystery
 * gift intro, and a mystery gift tooltip that takes multiplier data and a shared flag.
 */
namespace BRITEVEX.Arena.Panels.Promotion.Bottom
{
    using BRITEVEX.Promotions.Model;

    public interface IGiftPromotionTooltipsView
    {
        void ShowJumboTooltip(bool sharing, string text);

        void ShowJumboFreeCoinsTooltip();

        void HideJumboTooltip();

        void ShowMysteryGiftIntroTooltip();

        void ShowMysteryGiftTooltip(MysteryGiftMultiplier data, bool shared);
    }
}
