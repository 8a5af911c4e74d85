/*
 * Settings for the locker. UnlockBetRangeId is the lowest bet range id that IsUnlockedIn treats as
 * unlocked.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.BetSelection.ProgressiveLock
{
    public class ProgressiveLockerSettings
    {
        public string FeatureHolderId;

        public string LockProgressResourcePath;

        public int UnlockBetRangeId;
    }
}
