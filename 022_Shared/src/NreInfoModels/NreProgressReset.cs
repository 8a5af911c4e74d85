/*
 * Holds two integer fields, progressResetFrom and progressResetTo, and nothing else.
 */
namespace BRITEVEX.GameNRE.Model {
	public class NreProgressReset
    {
        public int progressResetFrom;
        public int progressResetTo;
    }
}
