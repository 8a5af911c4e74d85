/*
 * Holds progress, its size and a prize pool amount as plain fields.
 */
namespace BRITEVEX.GameNRE.Model {
	public class NreProgressFinishedInfo
    {
        public int progress;
        public int progressSize;
        public double prizePool;
    }
}
