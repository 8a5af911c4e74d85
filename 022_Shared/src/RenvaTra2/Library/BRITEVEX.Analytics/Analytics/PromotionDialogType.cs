/*
 * Promotion dialog kinds numbered 0 to 13, then MysteryGift at 19; the values 14 to 18 have no
 * name, so casting one of them gives an unnamed enum value.
 */
namespace BRITEVEX.Analytics
{
    public enum PromotionDialogType
    {
        FreeDoubleXP = 0,
        DoubleSR = 1,
        DoubleTRS = 2,
        StatusBoost = 3,
        TurboSpecialBonus = 4,
        MultiplySpecialBonus = 5,
        JumboFreeSpins = 6,
        JumboFreeCoins = 7,
        JumboFreeGifts = 8,
        TenthLevelUp = 9,
        Tournamania = 10,
        CollectAll = 11,
        ThreeHrPower = 12,
        ThreeHrPowerReminder = 13,
        MysteryGift = 19,
    }
}
