/*
 * Bet entry with an id, a double value and a level id, and no logic.
 */
namespace BRITEVEX.GameNRE.Model
{
    public class NreBet
    {
        public int id;
        public double value;
        public int levelId;
    }
}
