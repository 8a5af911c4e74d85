/*
 * One win line: icons, win amount, bonus and scatter flags, line id, iconsCountInRow and a scatter
 * bucks multiplier.
 */
namespace BRITEVEX.GameNRE.Model
{
	public class NreWinLine
    {
        public int[] icons;
        public double winAmount;
        public bool bonus;
        public bool scatter;
        public int lineId;
        public int iconsCountInRow;
        public double scatterBucksMultiplier;
    }
}
