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
    }
}
