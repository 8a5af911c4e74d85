/*
 * Exposes one read-only flag that tells whether sharing is available.
 */
namespace BRITEVEX.Sharing.API
{
    public interface ISharingAvailabilityProvider
    {
        bool IsSharingAvailable { get; }
    }
}
