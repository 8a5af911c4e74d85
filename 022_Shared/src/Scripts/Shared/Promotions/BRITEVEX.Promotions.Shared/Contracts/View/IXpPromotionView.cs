/*
 * XP bar colors 0 to 4 with aliases, and a view that sets one of them.
 */
namespace BRITEVEX.Promotions.Contracts.View
{
    public enum XpProgressColor
    {
        Blue = 0,
        Red = 1,
        Yellow = 2,
        // value chosen
        Gold = 3,
        Violet = 4,
        /// <summary>
        /// Regular, Promo and LevelBoom alias Blue, Violet and Gold; for example, Promo equals 4.
        /// </summary>
        Regular = Blue,
        Promo = Violet,
        LevelBoom = Gold
    }

    public interface IXpPromotionView
    {
        void SetXpProgressColor(XpProgressColor color);
    }
}
