/*
 * Describes one contest list entry: type, sub-contest id, starting level, timing, jackpot, player
 * counts, name and game subtype ids.
 */
namespace BRITEVEX.Tournamania.API.Contest.Dto
{
    public class ContestListEntity
    {
        public long ttf;
        public ContestListType type;
        public int totalPlayersCount;
        public int subContestId;
        public int[] gameSubtypeId;
        public long duration;
        public double jackpot;
        public int fromLevel;
        public string name;
        public int passedElTh;
    }
}
