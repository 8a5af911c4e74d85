namespace BRITEVEX.Shared.API.Bonus
{
    public enum BonusType
    {
        SpecialBonus,
        MegaBonus,
        RespinMegaBonus,
        GoldenBonus,
        LottoBonus,
        FreeCoins,
        VipMission, Totd, // the VIP mission and the tip-of-the-day bonus: their timers show the star dice state (BRITEVEX.Arena.Panels.UI.BonusTypeExt)
        MEGA_BONUS = MegaBonus, LOTTO_BONUS = LottoBonus, SPECIAL_BONUS = SpecialBonus, GOLDEN_SPIN = GoldenBonus,
        Mega = MegaBonus, Respin = RespinMegaBonus, Golden = GoldenBonus, Lotto = LottoBonus, // short names MegaBonusScreen and LottoBonusController use
        DailyBonus = MegaBonus, GoldenSpin = GoldenBonus, // names MegaBonusController uses
    }
}
