namespace BRITEVEX.Promotions.Contracts.View
{
    public enum XpProgressColor
    {
        Blue = 0,
        Red = 1,
        Yellow = 2,
        // The level boom's and the XP promotions' colours (LevelPromotionController).
        // value chosen: no file of the sources gives it
        Gold = 3,
        Violet = 4,
        // The colours as the facelift top panel names them, after LevelPromotionController's use: the regular bar is blue,
        // an XP promotion's violet, the level boom's gold.
        Regular = Blue,
        Promo = Violet,
        LevelBoom = Gold
    }

    public interface IXpPromotionView
    {
        void SetXpProgressColor(XpProgressColor color);
    }
}
