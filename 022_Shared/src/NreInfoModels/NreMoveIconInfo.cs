/*
 * Records an icon id together with a from position and a to position.
 */
namespace BRITEVEX.GameNRE.Model {
	 public class NreMoveIconInfo
    {
        public int fromPosition;
        public int toPosition;
        public int iconId;
    }
}
