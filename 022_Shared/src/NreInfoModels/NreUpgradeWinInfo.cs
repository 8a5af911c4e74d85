/*
 * Records an icon change at one position, from one icon id to another.
 */
namespace BRITEVEX.GameNRE.Model {
	public class NreUpgradeWinInfo
    {
        public int fromIcon;
        public int toIcon;
        public int position;
    }
}
