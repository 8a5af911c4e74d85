/*
 * Holds the event name used to request sharing of a referral invitation link.
 */
namespace BRITEVEX.FtueReferralReward.API {
    public static class FtueReferralRewardEventBusEvents {
        public const string ShareReferralInvitationLink = "ShareReferralInvitationLink";
    }
}
