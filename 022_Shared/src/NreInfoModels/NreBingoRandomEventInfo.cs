/*
 * Holds progress, board positions, a multiplier and an event type string.
 */
namespace BRITEVEX.GameNRE.Model {
	public class NreBingoRandomEventInfo
    {
        public int progress;
        public int[] positions;
        public double multiplier;
        public string randomEventType;
    }
}
