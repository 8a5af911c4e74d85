/*
 * Payment types with explicit ids 1 to 5, 7 to 10 and 100; 6 is unused, and three aliases reuse 7,
 * 10 and 9.
 */
namespace BRITEVEX.Shared.Payments.Service
{
    public enum PaymentType
    {
        Coins = 1,

        ReplayBonusGame = 2,

        UnlockMachine = 3,

        GoldenSpin = 4,

        ReSpinMegaBonus = 5,

        BreakPiggyBank = 7,
        BreakPiggybankProduct = BreakPiggyBank,

        LuckySpin = 8,

        LevelBlast = 9,

        WhiteWedgeBonanza = 10,
        // value chosen
        BonanzaBonus = WhiteWedgeBonanza,
        LevelBlastBonus = LevelBlast,

        PersonalOffer = 100
    }
}
