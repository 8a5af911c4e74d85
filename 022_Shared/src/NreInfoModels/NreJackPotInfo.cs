/*
 * Pairs a position with a coin amount stored as a double.
 */
namespace BRITEVEX.GameNRE.Model {
	public class NreJackPotInfo
    {
        public int position;
        public double coins;
    }
}
