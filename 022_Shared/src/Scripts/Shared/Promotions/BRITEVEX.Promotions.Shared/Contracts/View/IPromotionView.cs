/*
 * Groups the seven promotion sub-views, one property each, so a single object gives access to
 * every badge view.
 */
namespace BRITEVEX.Promotions.Contracts.View
{
    public interface IPromotionsView
    {
        IPiggyPromotionView PiggyPromotionView { get; }
        IXpPromotionView XpPromotionView { get; }
        ISRPromotionView SRPromotionView { get; }
        ILevelPromotionView LevelPromotionView { get; }
        ISalePromotionView SalePromotionView { get; }
        ILevelRushPromotionView LevelRushPromotionView { get; }
        ILevelRushRallyPromotionView LevelRushRallyPromotionView { get; }
    }
}
