/*
 * Gift badge view with show calls for several badge kinds, the mystery gift one taking multiplier
 * data, and a hide call.
 */
namespace BRITEVEX.Arena.Panels.Promotion.Bottom
{
    using BRITEVEX.Promotions.Model;

    public interface IGiftPromotionView
    {
        void ShowGiftsBadge();

        void ShowCoinsGiftBadge();

        void ShowOpenNowBadge();

        void ShowMysteryGiftBadge(MysteryGiftMultiplier data);

        void HideGiftBadge();
    }
}
