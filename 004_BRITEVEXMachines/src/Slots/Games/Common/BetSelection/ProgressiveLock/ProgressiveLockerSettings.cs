namespace BRITEVEX.Machines.Slots.Games.Common.BetSelection.ProgressiveLock
{
    /// <summary>Where a progressive locker hangs, what it shows, and from which bet range the progressive is unlocked (the machine sets them).</summary>
    public class ProgressiveLockerSettings
    {
        /// <summary>Id of the node the locker is hung in.</summary>
        public string FeatureHolderId;

        /// <summary>Scene path of the locker widget.</summary>
        public string LockProgressResourcePath;

        /// <summary>The first bet range id at which the progressive is unlocked.</summary>
        public int UnlockBetRangeId;
    }
}
