namespace BRITEVEX.Shared.Loyalty
{
    public enum LoyaltyStatus
    {
        Regular = 0, // value chosen: no file of the sources gives it (no tier: MegaBonusController uses it out of the 1..6 range)
        Bronze = 1,
        Silver = 2,
        Gold = 3,
        Platinum = 4,
        Diamond = 5,
        RoyalDiamond = 6,
        // The six tiers by another version's names, as the service popup's popup tester (AllPopupsTest) shows them,
        // lowest first. value chosen: no file of the sources gives them
        Visitor = Bronze,
        Rocket = Silver,
        SpaceCraft = Gold,
        FastSpinStarter = Platinum,
        FastSpinSpecialist = Diamond,
        FastSpinMaster = RoyalDiamond
    }
}
