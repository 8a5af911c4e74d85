/*
 * Sources for coins-per-dollar lookups: PaymentPage is 0, then PersonalOffer and PiggyBank.
 */
namespace BRITEVEX.Machines.CoinsPerDollar
{
    public enum CoinsPerDollarType
    {
        PaymentPage = 0,
        PersonalOffer,
        PiggyBank
    }
}
