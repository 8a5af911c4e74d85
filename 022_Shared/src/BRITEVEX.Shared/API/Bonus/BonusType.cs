/*
 * Names the bonus kinds passed to the bonus APIs; later members are aliases that reuse earlier
 * values.
 */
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
        VipMission, Totd,
        MEGA_BONUS = MegaBonus, LOTTO_BONUS = LottoBonus, SPECIAL_BONUS = SpecialBonus, GOLDEN_SPIN = GoldenBonus,
        Mega = MegaBonus, Respin = RespinMegaBonus, Golden = GoldenBonus, Lotto = LottoBonus,
        /// <summary>
        /// DailyBonus compares equal to MegaBonus.
        /// </summary>
        DailyBonus = MegaBonus, GoldenSpin = GoldenBonus,
    }
}
