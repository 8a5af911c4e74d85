/*
 * Super stack with a lead icon id, an integer multiplier and positions.
 */
namespace BRITEVEX.GameNRE.Model
{
    public class NreSuperStacks
    {
        public int leadIconId;
        public int multiplier;
        public int[] positions;
    }
}
