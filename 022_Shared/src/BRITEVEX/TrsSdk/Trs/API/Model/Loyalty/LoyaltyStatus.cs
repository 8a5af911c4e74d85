/*
 * Enumerates tiers from Bronze = 1 to BlackDiamond = 7. MaxTier, LevelSix and LevelSeven are
 * aliases for 7, 6 and 7, and 0 names no tier.
 */
namespace BRITEVEX.Trs.API.Model.Loyalty
{
    public enum LoyaltyStatus
    {
        Bronze = 1,
        Silver,
        Gold,
        Platinum,
        Diamond,
        RoyalDiamond,
        BlackDiamond,
        MaxTier = BlackDiamond,
        LevelSix = RoyalDiamond,
        LevelSeven = BlackDiamond
    }
}
