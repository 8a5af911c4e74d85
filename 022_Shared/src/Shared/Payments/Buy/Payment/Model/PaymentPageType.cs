/*
 * Payment page types: Unknown 0 to ReSpinMegaBonus 5, then BreakPiggyBank 7, LuckySpin 8 and
 * Boosters 11, with GrindPackage 9 and UltimateGrind 10 set among the aliases; 6 has no member.
 */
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

        // value chosen
        Game = UnlockMachine,
        SecondChanceBonus = ReplayBonusGame,
        Piggy = BreakPiggyBank,
        /// <summary>
        /// ReplayBonus aliases LuckySpin (8), not ReplayBonusGame (2).
        /// </summary>
        ReplayBonus = LuckySpin,
        GoahBooster = Boosters,
        GrindPackage = 9,
        UltimateGrind = 10,
        HumanoidsBonusPack = GoldenSpin,
        KawaiiBonusPack = ReSpinMegaBonus,
    }
}
