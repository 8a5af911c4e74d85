/*
 * Identifies a combination by id and line id, with its positions.
 */
namespace BRITEVEX.GameNRE.Model {
	public class NreCombinationInfo
    {
        public int id;
        public int lineId;
        public int[] positions;
    }
}
