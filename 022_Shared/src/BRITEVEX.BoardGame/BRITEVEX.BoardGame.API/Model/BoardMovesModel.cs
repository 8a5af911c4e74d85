/*
 * Carries the outcome of one board move: the wedge and move result, the cells to jump, the rewards
 * granted, the moves left, a timestamp and the shield outcome. The shield arrives as text and is
 * mapped to ShieldStatus once, in the constructor. Every field is read-only except StartPosition,
 * which ShiftStartPosition can move afterwards by adding a cell count.
 */
using BRITEVEX.BoardGame.API.Enum;
using BRITEVEX.BoardGame.API.Model.Reward;

namespace BRITEVEX.BoardGame.API.Model {
    public class BoardMovesModel {
        public static readonly BoardMovesModel Empty = new BoardMovesModel(-1, 0, 0, new int[0], BoardRewardsListModel.Empty, 0, 0, string.Empty, false);

        public readonly int WedgeId;

        public readonly int MovesResult;

        public readonly int MovesLeft;

        public readonly long TimeStamp;

        public readonly BoardRewardsListModel BoardRewardsListModel;

        public readonly int[] JumpCells;
        public readonly ShieldStatus Shield;
        public readonly bool OfferShield;
        /// <summary>
        /// Compares by reference, so only the shared Empty instance counts; a new instance built
        /// with the same values is not empty.
        /// </summary>
        public bool IsEmpty => this == Empty;

        public int StartPosition { get; private set; }

        public BoardMovesModel(int startPosition, int wedgeId, int movesResult, int[] jumpCells, BoardRewardsListModel boardRewardsListModel, int movesLeft, long timeStamp, string shield , bool offerShield) {
            WedgeId = wedgeId;
            JumpCells = jumpCells;
            StartPosition = startPosition;
            MovesResult = movesResult;
            BoardRewardsListModel = boardRewardsListModel;
            MovesLeft = movesLeft;
            TimeStamp = timeStamp;

            Shield = ConvertToStatus(shield);
            OfferShield = offerShield;
        }

        public void ShiftStartPosition(int cellsAmount) {
            StartPosition += cellsAmount;
        }

        /// <summary>
        /// Both null and "NO_SHIELD" give NoShield, while any other unlisted text gives Unknown,
        /// including the empty string used by Empty.
        /// </summary>
        private static ShieldStatus ConvertToStatus(string shield) {
            switch (shield) {
                case null:
                case "NO_SHIELD":
                    return ShieldStatus.NoShield;
                case "USED":
                    return ShieldStatus.Used;
                case "WASTED":
                    return ShieldStatus.Wasted;
                default:
                    return ShieldStatus.Unknown;
            }
        }

    }

}
