/*
 * Immutable record of a clan's chest eligibility: clan ID, point threshold, cycle-end timestamp
 * and event ID. Empty uses blank IDs and zeros for both numbers.
 */
namespace BRITEVEX.Clans.API.Chests.ClanChestEligibility.Model
{
    public class ClanChestsEligibilityModel
    {
        public ClanChestsEligibilityModel(
            string clanId,
            long clanEligiblePoints,
            long cycleEndTimestampMs,
            string eventId)
        {
            ClanId = clanId;
            ClanEligiblePoints = clanEligiblePoints;
            CycleEndTimestampMs = cycleEndTimestampMs;
            EventId = eventId;
        }

        public string ClanId { get; }
        public long ClanEligiblePoints { get; }
        public long CycleEndTimestampMs { get; }
        public string EventId { get; }

        public static readonly ClanChestsEligibilityModel Empty = new ClanChestsEligibilityModel(
            string.Empty,
            0,
            0,
            string.Empty);
    }
}
