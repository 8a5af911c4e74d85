namespace BRITEVEX.Shared.Payments.Model
{
    public enum PaymentPageType
    {
        Unknown = 0,

        Coins, 
        
        ReplayBonusGame,

        UnlockMachine,

        GoldenSpin,

        ReSpinMegaBonus,

        BreakPiggyBank = 7,

        LuckySpin,

        Boosters = 11,

        // The page types as the top panel's purchase recovery names them: a machine bought (Game), its bonus replayed
        // (SecondChanceBonus), the piggy bank broken, the lucky bonus replayed and boosters bought; the two grind packages
        // take free ids (the recovery does nothing for them). value chosen: no file of the sources gives it
        Game = UnlockMachine,
        SecondChanceBonus = ReplayBonusGame,
        Piggy = BreakPiggyBank,
        ReplayBonus = LuckySpin,
        GoahBooster = Boosters,
        GrindPackage = 9,
        UltimateGrind = 10,
        // The bought mega bonuses as the arena's BonusController names them in its purchase recovery (golden spin, respin).
        HumanoidsBonusPack = GoldenSpin,
        KawaiiBonusPack = ReSpinMegaBonus,
    }
}
