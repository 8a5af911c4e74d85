/*
 * In-app user actions: Unknown is -1, and Cancelled through OpentournamentArena run 0 to 10.
 */
namespace BRITEVEX.Shared.Analytics.EventStreaming.Events
{
    public enum InAppUserAction
    {
        Unknown = -1,
        Cancelled,
        Purchase,
        CouponCollected,
        OpenLink,
        OpenInnerTab,
        FullScreenMode,
        Like,
        OpenMachine,
        OpenReward,
        OpenVipRoom,
        OpentournamentArena,

        /// <summary>
        /// Will be add to Economy.Events in future
        /// </summary>
        OpenBoosters=13,
        /// <summary>
        /// Implicitly 14, one past OpenBoosters, so 11 and 12 stay unused.
        /// </summary>
        OpenPiggyBuyDialog,
    }
}
