/*
 * A player's state on the board: move counts, shield flags and a board position. Only
 * BoardPosition can change, through ShiftPosition, which BoardGameModel.AddRows calls with rows
 * times columns.
 */
namespace BRITEVEX.BoardGame.API.Model {
    public class UserState {
        public static readonly UserState Empty = new UserState(-1, -1, -1, false, false);

        public readonly int MovesCount;

        public readonly int MaxMovesCount;

        public readonly bool HasShield;

        public readonly bool OfferShield;

        public int BoardPosition { get; private set; }

        public UserState(int movesCount, int maxMovesCount, int boardPosition, bool hasShield, bool offerShield) {
            BoardPosition = boardPosition;
            MaxMovesCount = maxMovesCount;
            MovesCount = movesCount;
            HasShield = hasShield;
            OfferShield = offerShield;
        }

        /// <summary>
        /// Negative amounts move the position back, and no bound is checked.
        /// </summary>
        public void ShiftPosition(int cellsAmount) {
            BoardPosition += cellsAmount;
        }
    }
}
