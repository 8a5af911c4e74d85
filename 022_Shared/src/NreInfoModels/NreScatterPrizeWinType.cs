/*
 * Wraps a single integer id for a scatter prize win type.
 */
namespace BRITEVEX.GameNRE.Model {
	public class NreScatterPrizeWinType
    {
        public int id;
    }
}
