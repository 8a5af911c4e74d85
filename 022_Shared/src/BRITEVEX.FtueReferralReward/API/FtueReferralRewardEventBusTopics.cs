/*
 * Holds the event-bus topic string that referral reward events are published under.
 */
namespace BRITEVEX.FtueReferralReward.API {
    public static class FtueReferralRewardEventBusTopics {
        public const string FtueReferralReward = "SM.FtueReferralReward";
    }
}
