/*
 * Personal offer filter kinds numbered 1 through 16 in declaration order, with Unknown set apart
 * at 1024; the default zero matches no member.
 */
namespace BRITEVEX.Shared.API.Model.PersonalOffers
{
    public enum FilterType
    {
        Level = 1,
        TransactionCount,
        DaysFromInstallationDate,
        LastLogIn,
        Balance,
        DaysFromLastPayment,
        TotalPayments,
        AveragePayments,
        AvailableSnCreditAmount,
        LastPaymentAmount,
        LastPaymentDate,
        Cheaters,
        LoyaltyStatus,
        LoyaltyPoints,
        UserId,
        Optimove,
        Unknown = 1024
    }
}
