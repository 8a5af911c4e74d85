/*
 * View contract for piggy badges: a coins percentage update, two badge kinds and a hide call.
 */
namespace BRITEVEX.Promotions.Contracts.View
{
    public interface IPiggyPromotionView
    {
        void UpdatePiggyBadgeMoreCoinsPercentage(double coinsPercentage);
        void ShowPiggyDayBadge();
        void ShowPiggyHappyHourBadge();
        void HidePiggyBadge();
    }
}
