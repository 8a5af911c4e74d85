/*
 * Abstract base for board messages, holding a board type and a numeric timestamp that derived
 * constructors set once.
 */
using BRITEVEX.BoardGame.API.Enum;

namespace BRITEVEX.BoardGame.API.Model {

    public abstract class BoardMessageBase {
        public readonly BoardType BoardType;
        public readonly long Timestamp;

        protected BoardMessageBase(BoardType boardType, long timestamp) {
            BoardType = boardType;
            Timestamp = timestamp;
        }
    }
}
