/*
 * Holds club points, end timestamp, expected coins, passes and pass events, shared by club data
 * and progress messages.
 */
namespace BRITEVEX.Shared.SlotoClub.Model.Dto
{
    public abstract class SlotoClubDataBase
    {
        public double clubPoints;
        public long endTs;
        public double expectedCoins;

        public SlotoClubPasses[] passes;
        public SlotoClubPassEvents[] passEvents;
    }
}
