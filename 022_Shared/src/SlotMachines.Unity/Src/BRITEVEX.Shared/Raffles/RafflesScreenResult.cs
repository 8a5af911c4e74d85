/*
 * Enumerates the ways a raffles screen flow can finish.
 */
namespace BRITEVEX.Shared.Raffles
{
    public enum RafflesScreenResult
    {
        Closed,
        ToPaymentPage,
        StateNotAvailable,
        Interupted,
        FeatureDisabled,
        NoAssets,
    }
}
