/*
 * Single call that shows the double white wedges badge.
 */
namespace BRITEVEX.Arena.Panels.Promotion.Bottom
{
    public interface IWhiteWedgesPromotionView
    {
        void ShowDoubleWhiteWedgesBadge();
    }
}
