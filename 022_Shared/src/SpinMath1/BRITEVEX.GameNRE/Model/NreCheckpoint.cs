/*
 * A checkpoint at an integer coordinate, with a string value and a win type.
 */
namespace BRITEVEX.GameNRE.Model
{
	public class NreCheckpoint
    {
        public int coordinate;
        public string value;
        public string winType;
    }
}
