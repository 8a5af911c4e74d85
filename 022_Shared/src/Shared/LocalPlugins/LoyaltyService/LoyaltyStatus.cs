namespace BRITEVEX.Shared.Loyalty
{
    public enum LoyaltyStatus
    {
        Bronze = 1,
        Silver = 2,
        Gold = 3,
        Platinum = 4,
        Diamond = 5,
        RoyalDiamond = 6
    }
}
