/*
 * Describes one past contest result: instance id, rank, amount, end timestamp, contest name and
 * player count.
 */
namespace BRITEVEX.Tournamania.API.Contest.Dto
{
    public class HistoryItemLight
    {
        public long contestInstanceId;
        public int rank;
        public double amount;
        public long contestEndTs;
        public string contestName;
        public int totalPlayersCount;
    }
}
