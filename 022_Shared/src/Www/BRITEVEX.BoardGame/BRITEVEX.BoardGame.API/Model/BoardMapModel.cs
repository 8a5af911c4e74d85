/*
 * Describes one stage map of a challenge: its name, stage number, cell count, completion reward
 * and multiplier, and moves left. State and preview URL are the only mutable parts. They change
 * through setters that never check the current state, so any state can follow any other.
 */
using BRITEVEX.BoardGame.API.Enum;
using BRITEVEX.BoardGame.API.Model.Reward;

namespace BRITEVEX.BoardGame.API.Model {

    public class BoardMapModel {
        public readonly string BoardName;
        public readonly int StageNumber;
        public readonly int CellsQuantity;
        public readonly BoardRewardCombinedModel BoardCompleteBoardRewardCombinedModel;
        public readonly int BoardCompleteMultiplierPercent;
        public readonly int MovesLeft;

        public BoardMapModel(string boardName, int stageNumber, int cellsQuantity, BoardRewardCombinedModel boardCompleteBoardRewardCombinedModel, int boardCompleteMultiplierPercent, BoardInfoState state, int movesLeft) {
            BoardName = boardName;
            StageNumber = stageNumber;
            CellsQuantity = cellsQuantity;
            BoardCompleteBoardRewardCombinedModel = boardCompleteBoardRewardCombinedModel;
            BoardCompleteMultiplierPercent = boardCompleteMultiplierPercent;
            State = state;
            MovesLeft = movesLeft;
        }

        public BoardInfoState State { get; private set; }

        /// <summary>
        /// Not set by the constructor, so it stays null until SetPreviewUrl is called.
        /// </summary>
        public string BoardPreviewUrl { get; private set; }

        /// <summary>
        /// BoardStorage.CompleteAllBoards calls this on every map in a challenge.
        /// </summary>
        public void SetCompletedState() {
            State = BoardInfoState.Completed;
        }

        public void SetActiveState() {
            State = BoardInfoState.Active;
        }

        public void SetLockedState() {
            State = BoardInfoState.Locked;
        }

        public void SetToUnlockState() {
            State = BoardInfoState.ToUnlock;
        }

        public void SetPreviewUrl(string url) {
            BoardPreviewUrl = url;
        }
    }
}
