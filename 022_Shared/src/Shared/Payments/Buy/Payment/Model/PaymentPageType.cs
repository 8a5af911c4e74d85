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
    }
}
