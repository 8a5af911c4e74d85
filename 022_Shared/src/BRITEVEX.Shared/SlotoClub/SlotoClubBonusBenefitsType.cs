/*
 * Kinds of club bonus benefit, numbered from DoubleXp 0 to ExclusivePaymentPage 4.
 */
namespace BRITEVEX.Shared.SlotoClub
{
    public enum SlotoClubBonusBenefitsType
    {
        DoubleXp,
        SpecialBonus,
        CashBack,
        SlotoCards,
        ExclusivePaymentPage
    }
}
