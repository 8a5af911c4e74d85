/*
 * Internal string constants naming event bus topics. Most values carry an SM. prefix, but InApps
 * and ResourceSelector do not, and the two Shared topics add a Shared segment after the prefix.
 */
using System;

namespace BRITEVEX.Shared.Contracts
{
    internal static class EventBusContractsTopics
    {
        public const String SMSocialLiftTopic = "SM.SocialLift";

        public const string InAppsTopic = "InApps";

        public const string ResourceSelectorTopic = "ResourceSelector";

        public const string SMVideoPlayerTopic = "SM.VideoPlayer";

        public const string SMPaymentsTopic = "SM.Payments";

        public const string SMMachinesTopic = "SM.Machines";

        public const string SMSharedCollectiblesTopic = "SM.Shared.Collectibles";

        public const string SMSlotoBucksTopic = "SM.SlotoBucks";
        
        /// <summary>
        /// Its value differs from SMMachinesTopic's "SM.Machines", so the two names never match as
        /// strings.
        /// </summary>
        public const string SMSharedMachinesTopic = "SM.Shared.Machines";
    }
}
