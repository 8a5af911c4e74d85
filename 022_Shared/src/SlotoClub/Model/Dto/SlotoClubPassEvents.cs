/*
 * One pass event: its type text, club points, coins and a first-time flag.
 */
namespace BRITEVEX.Shared.SlotoClub.Model.Dto
{
    public class SlotoClubPassEvents
    {
        public string eventType;
        public double clubPoints;
        public double coins;
        public bool firstTimeInClub;
    }
}
