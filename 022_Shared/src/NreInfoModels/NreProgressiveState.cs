/*
 * Groups one progressive's checkpoints, id, current progress and size, coin prize pool, active
 * flag, and its bet value, lines count and bet multiplier.
 */
namespace BRITEVEX.GameNRE.Model {
	public class NreProgressiveState
    {
        public NreCheckpoint[] checkpoints;
        public int id;
        public int currentProgress;
        public int progressiveSize;
        public double coinsPrizePool;
        public bool isActive;
        public double betValue;
        public int linesCount;
        public double betMultiplierValue;
    }
}
