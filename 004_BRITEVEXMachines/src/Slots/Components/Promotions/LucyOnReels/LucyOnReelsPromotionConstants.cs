/*
 * Holds the icon name string of the Lucy on reels promotion.
 */
namespace BRITEVEX.Machines.Slots.Components.Promotions.LucyOnReels
{
    internal class LucyOnReelsPromotionConstants
    {
        public const string LucyOnReelsPromotionIconName = "Scatter Pays Lucy Promotion";
    }
}
