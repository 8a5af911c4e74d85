/*
 * A bonus prize given as a type string and a double value.
 */
namespace BRITEVEX.GameNRE.Model
{
	public class BonusPrize
    {
        public string type;

        public double value;
    }
}
