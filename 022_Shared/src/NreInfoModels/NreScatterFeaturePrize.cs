/*
 * One scatter prize, made of a win-type reference and a double value.
 */
namespace BRITEVEX.GameNRE.Model {
	public class NreScatterFeaturePrize
    {
        public NreScatterPrizeWinType winType;
        public double value;
    }
}
