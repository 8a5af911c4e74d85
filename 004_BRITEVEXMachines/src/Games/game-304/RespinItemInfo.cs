/*
 * Immutable record of one reel position; the longer constructor adds a length and index that pick
 * a respin highlight frame.
 */
namespace BRITEVEX.Machines.Slots.Games.Game304 {
    class RespinItemInfo {
        public readonly int Reel;
        public readonly int Line;
        public readonly int Length;
        public readonly int Index;

        /// <summary>
        /// Length and Index stay zero here.
        /// </summary>
        internal RespinItemInfo(int reel, int line) {
            Reel = reel;
            Line = line;
        }

        internal RespinItemInfo(int reel, int line, int length, int index) : this(reel, line) {
            Length = length;
            Index = index;
        }
    }
}
