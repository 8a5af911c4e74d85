/*
 * Records the result of a registration info popup for tracking.
 */
namespace BRITEVEX.Shared.RegistrationReminders.Handlers {
    public interface ISocialNetworkLoginTracker {
        void TrackResult(RegistrationInfoPopupResult result);
    }
}
