/*
 * Loyalty tiers Regular 0 to RoyalDiamond 6; the six later names alias Bronze through RoyalDiamond
 * one to one, so tiers 1 to 6 each have two names.
 */
namespace BRITEVEX.Shared.Loyalty
{
    public enum LoyaltyStatus
    {
        Regular = 0, // value chosen
        Bronze = 1,
        Silver = 2,
        Gold = 3,
        Platinum = 4,
        Diamond = 5,
        RoyalDiamond = 6,
        // value chosen
        Visitor = Bronze,
        Rocket = Silver,
        SpaceCraft = Gold,
        FastSpinStarter = Platinum,
        FastSpinSpecialist = Diamond,
        FastSpinMaster = RoyalDiamond
    }
}
