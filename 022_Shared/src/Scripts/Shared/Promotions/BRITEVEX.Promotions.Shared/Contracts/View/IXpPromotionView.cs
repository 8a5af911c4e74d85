namespace BRITEVEX.Promotions.Contracts.View
{
    public enum XpProgressColor
    {
        Blue = 0,
        Red = 1,
        Yellow = 2
    }

    public interface IXpPromotionView
    {
        void SetXpProgressColor(XpProgressColor color);
    }
}
