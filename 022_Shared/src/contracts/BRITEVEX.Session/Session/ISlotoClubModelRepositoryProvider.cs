/*
 * Exposes read-only club data: emptiness and membership flags, which benefits are available,
 * discount and bonus percentages, card count, days in club, club machine ids as an int array and
 * the minimum eligible bet.
 */
using SYDENOR.Common.Session;

namespace BRITEVEX.Contracts.Session
{
    public interface ISlotoClubModelRepositoryProvider
    {
        bool IsEmpty { get; }
        bool InClub { get; }
        bool IsDoubleXpBonusAvailable { get; }
        bool IsSpecialBonusBoostAvailable { get; }
        bool IsCashBackBonusAvailable { get; }
        bool IsSlotoCardsBenefitAvailable { get; }
        bool IsPaymentPageBenefitAvailable { get; }

        double PaymentPageDiscount { get; }
        double SlotoClubSpecialBonusPercentage { get; }
        int SlotoCardsBenefitCardsCount { get; }
        int TotalDaysInClub { get; }
        int[] ClubMachines { get; }
        double MinEligibleBet { get; }
    }
}
