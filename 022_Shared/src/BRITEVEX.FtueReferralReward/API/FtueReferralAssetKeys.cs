/*
 * Holds the string keys for the referral invite asset and for the referral user id, session id,
 * one-link id and one-link domain values.
 */
namespace BRITEVEX.FtueReferralReward.API {
    public static class FtueReferralAssetKeys {
        public const string ReferralInviteAssetKey = "referralInvite";

        public const string SmReferralUserIdKey = "smReferralUserId";
        public const string SmReferralSessionIdKey = "smReferralSessionId";

        public const string ReferralInviteOneLinkAssetName = "smReferralOneLinkId";
        public const string ReferralInviteOneLinkDomainAssetName = "smReferralOneLinkDomain";
    }
}
