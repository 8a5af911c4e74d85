/*
 * Exposes the gift promotion badge view and its tooltip view as separate parts.
 */
namespace BRITEVEX.Arena.Panels.Promotion.Bottom
{
    public interface IBottomPanelGiftPromotionsView
    {
        IGiftPromotionView GiftPromotionView { get; }

        IGiftPromotionTooltipsView GiftPromotionTooltipView { get; }
    }
}
