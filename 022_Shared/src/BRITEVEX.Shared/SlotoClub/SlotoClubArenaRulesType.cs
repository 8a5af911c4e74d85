/*
 * Kinds of club arena rule, numbered implicitly from Spin 0 to JackpotWin 15. GetArenaRuleByType
 * uses these values as lookup keys, and reordering the members changes their numbers.
 */
namespace BRITEVEX.Shared.SlotoClub
{
    public enum SlotoClubArenaRulesType
    {
        Spin,
        LevelUp,
        RaffleLevelUp,
        JackpotStage,
        LottoBonus,
        MegaBonus,
        LottoBonusPremium,
        StoreBonus,
        SpecialBonus,
        GoldenSpin,
        PurchasePiggyBank,
        PurchaseWedgeBonanza,
        PurchaseLevelBlast,
        PurchaseDice,
        TopWin,
        JackpotWin
    }
}
