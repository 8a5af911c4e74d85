/*
 * A pay table row with an id, an integer type, a name and a prize array.
 */
namespace BRITEVEX.GameNRE.Model {
	public class NrePayTable
    {
        public int id;
        public int type;
        public string name;
        public int[] prizes;
    }
}
