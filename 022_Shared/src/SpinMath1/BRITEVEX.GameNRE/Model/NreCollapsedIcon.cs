/*
 * A collapsed icon: its id, pos, position on the reel and position on the game field.
 */
namespace BRITEVEX.GameNRE.Model
{
	public class NreCollapsedIcon
    {
        public int id;
        public int pos;
        public int positionOnReel;
        public int positionOnGameField;
    }
}
