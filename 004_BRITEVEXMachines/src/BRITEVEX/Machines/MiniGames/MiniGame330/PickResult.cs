/*
 * Plain data for one pick: an id, an amount and a win type.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame330
{
    public class PickResult
    {
        public int Id;
        public int Amount;
        public WinType WinType;
    }
}
