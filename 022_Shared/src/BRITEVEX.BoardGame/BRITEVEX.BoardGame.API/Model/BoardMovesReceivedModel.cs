/*
 * A message reporting moves granted to the player: the new move count, the cap, the source and an
 * event id, plus the board type and timestamp kept by BoardMessageBase.
 */
using BRITEVEX.BoardGame.API.Enum;

namespace BRITEVEX.BoardGame.API.Model {

    public class BoardMovesReceivedModel : BoardMessageBase {
        public static readonly BoardMovesReceivedModel Empty = new BoardMovesReceivedModel(-1, -1, -1, MovesReceivedSourceType.Unknown, string.Empty, BoardType.SnakesAndLadders);

        public readonly int MovesCount;
        public readonly int MaxMovesCount;
        public readonly MovesReceivedSourceType SourceType;
        public readonly string EventId;

        public BoardMovesReceivedModel(int movesCount, int maxMovesCount, long timestamp, MovesReceivedSourceType sourceType, string eventId, BoardType boardType) : base(boardType, timestamp) {
            MovesCount = movesCount;
            MaxMovesCount = maxMovesCount;
            SourceType = sourceType;
            EventId = eventId;
        }

        public bool IsEmpty {
            get { return this == Empty; }
        }

        /// <summary>
        /// True once the count meets or passes the cap, as with 5 of 5 or 6 of 5; Empty's -1 of -1
        /// also counts as reached.
        /// </summary>
        public bool IsReachedMaximumMoves {
            get { return MovesCount >= MaxMovesCount; }
        }
    }

}
