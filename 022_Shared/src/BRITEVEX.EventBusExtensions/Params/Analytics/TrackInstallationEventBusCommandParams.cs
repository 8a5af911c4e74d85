/*
 * Holds read-only installation-tracking values, set once through the constructor: a one-link
 * string plus the referring user id and session id.
 */
namespace BRITEVEX.EventBusExtensions.Params.Analytics {
    public class TrackInstallationEventBusCommandParams {
        public TrackInstallationEventBusCommandParams(string oneLink, string referralUserId, string referralSessionId) {
            ReferralUserId = referralUserId;
            ReferralSessionId = referralSessionId;
            OneLink = oneLink;
        }

        public string OneLink { get; }
        public string ReferralUserId { get; }
        public string ReferralSessionId { get; }
    }
}
