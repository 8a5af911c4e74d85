/*
 * Contract that takes a registration-info popup result and tracks it.
 */
namespace BRITEVEX.Shared.Analytics
{
    using BRITEVEX.Shared.RegistrationReminders;

    public interface ISocialNetworkLoginTracker
    {
        void TrackResult(RegistrationInfoPopupResult result);
    }
}
