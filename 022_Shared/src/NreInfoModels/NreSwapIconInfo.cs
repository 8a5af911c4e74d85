/*
 * Holds from and to positions and from and to icon ids for a swap.
 */
namespace BRITEVEX.GameNRE.Model {
	public class NreSwapIconInfo
    {
        public int fromPosition;
        public int toPosition;
        public int fromIcon;
        public int toIcon;
    }
}
