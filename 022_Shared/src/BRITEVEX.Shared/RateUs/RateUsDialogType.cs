/*
 * Which rate-us dialog screen is shown: main 0, positive 1 or negative 2.
 */
namespace BRITEVEX.Shared.RateUs
{
    public enum RateUsDialogType
    {
        MainScreen,
        PositivateRateUs,
        NegativeRateUs,
    }
}
