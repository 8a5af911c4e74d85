/*
 * Two integer arrays, from and to, with no behavior attached.
 */
namespace BRITEVEX.GameNRE.Model {
	public class NreGameFields
    {
        public int[] from;
        public int[] to;
    }
}
