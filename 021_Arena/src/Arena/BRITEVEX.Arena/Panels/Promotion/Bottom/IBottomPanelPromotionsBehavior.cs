/*
 * Combines four promotion view interfaces into one type and adds no members of its own.
 */
namespace BRITEVEX.Arena.Panels.Promotion.Bottom
{
    public interface IBottomPanelPromotionsBehavior :
        IBoostersPromotionView,
        IWhiteWedgesPromotionView,
        IBonusPromotionView,
        IBottomPanelPromotionSharingView
    {
    }
}
