/*
 * View contract with two SR badge variants and one hide call.
 */
namespace BRITEVEX.Promotions.Contracts.View
{
    public interface ISRPromotionView
    {
        void ShowStatusBoostBadge();
        void ShowDoubleSPBadge();
        void HideSRBadge();
    }
}
