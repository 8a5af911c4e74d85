/*
 * Layout and rewards of the active board: stage, name, finish reward, multiplier, column count,
 * wedges and asset id. The row count passed to the constructor stays fixed, while AddRows adds
 * extra rows to ShiftedRowsQuantity.
 */
using BRITEVEX.BoardGame.API.Model.Reward;

namespace BRITEVEX.BoardGame.API.Model {

    public class BoardState {
        public static readonly BoardState Empty = new BoardState(-1, string.Empty, null, -1, -1, -1, new BoardWedgeModel[0], "0");

        public readonly int StageNumber;

        public readonly string BoardName;

        public readonly BoardRewardCombinedModel FinishBoardRewardCombinedModel;

        public readonly int BoardCompleteMultiplierPercent;

        public readonly int ColumnsQuantity;

        public readonly BoardWedgeModel[] Wedges;

        public readonly string AssetId;

        private readonly int _rowsQuantity;

        public BoardState(int stageNumber, string boardName, BoardRewardCombinedModel finishBoardRewardCombinedModel, int boardCompleteMultiplierPercent, int columnsQuantity, int rowsQuantity, BoardWedgeModel[] wedges, string assetId) {
            StageNumber = stageNumber;
            BoardName = boardName;
            FinishBoardRewardCombinedModel = finishBoardRewardCombinedModel;
            BoardCompleteMultiplierPercent = boardCompleteMultiplierPercent;
            ColumnsQuantity = columnsQuantity;
            _rowsQuantity = rowsQuantity;
            Wedges = wedges;
            AssetId = assetId;
        }

        /// <summary>
        /// Base rows plus added rows, so 8 rows followed by AddRows(2) and then AddRows(1) gives
        /// 11. BoardGameModel.AddRows calls this alongside the user shift.
        /// </summary>
        public int RowsQuantity => _rowsQuantity + ShiftedRowsQuantity;

        public int ShiftedRowsQuantity { get; private set; }

        public void AddRows(int amount) {
            ShiftedRowsQuantity += amount;
        }
    }

}
