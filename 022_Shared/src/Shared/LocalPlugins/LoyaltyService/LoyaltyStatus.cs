namespace BRITEVEX.Shared.Loyalty
{
    public enum LoyaltyStatus
    {
        Regular = 0, // value chosen: no file of the first commit gives it (no tier: MegaBonusController uses it out of the 1..6 range)
        Bronze = 1,
        Silver = 2,
        Gold = 3,
        Platinum = 4,
        Diamond = 5,
        RoyalDiamond = 6
    }
}
