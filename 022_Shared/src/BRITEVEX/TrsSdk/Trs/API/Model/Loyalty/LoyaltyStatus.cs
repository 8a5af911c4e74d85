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
        // The tiers by number, as the lotto bonus controllers name the sixth and seventh.
        LevelSix = RoyalDiamond,
        LevelSeven = BlackDiamond
    }
}
