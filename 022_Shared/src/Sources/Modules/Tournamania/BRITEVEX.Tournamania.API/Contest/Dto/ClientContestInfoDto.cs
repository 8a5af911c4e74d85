/*
 * Carries one contest's summary values as plain public fields: rank range, timing, player counts,
 * jackpot, thresholds, name and game subtype ids.
 */
namespace BRITEVEX.Tournamania.API.Contest.Dto
{
    public class ClientContestInfoDto
    {
        public int rangeFrom;
        public int rangeTo;
        public long ttf;
        public int totalPlayersCount;
        public int passedEligibilityThreshold;
        public double jackpot;
        public double eligibilityTh;
        public double sortTh;
        public long duration;
        public string name;
        public int[] gameSubtypeId;
        public int usersInSortedTh;
        public int prizeDistributionSize;
        public bool tournament;
    }
}
