/*
 * Plain data holder for a bet: id, value and level id.
 */
namespace BRITEVEX.Shared.Server.Model
{
    public class Bet
    {
        public int id;
        public double value;
        public int level_id;
    }
}
