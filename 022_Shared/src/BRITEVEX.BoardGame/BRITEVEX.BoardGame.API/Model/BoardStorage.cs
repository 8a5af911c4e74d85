/*
 * Holds a challenge's stage maps with an asset id, completion reward and expiry, and converts
 * positions on the active board into positions across all stages. The active board is the last map
 * in Active state, and the cell counts of the stages before it form the offset. CompleteAllBoards
 * mutates every map in place.
 */
using System;
using System.Linq;
using SYDENOR.Common.Utils;
using BRITEVEX.BoardGame.API.Enum;

namespace BRITEVEX.BoardGame.API.Model {

    public class BoardStorage {
        public static readonly BoardStorage Empty = new BoardStorage(new BoardMapModel[0], "0", -1, DateTime.MinValue);

        public readonly BoardMapModel[] MapModels;
        public readonly string AssetId;
        public readonly double ChallengeCompleteReward;
        public readonly DateTime ExpiredDateTimeUtc;

        public BoardStorage(BoardMapModel[] mapModels, string assetId, double challengeCompleteReward, DateTime expiredDateTimeUtc) {
            MapModels = mapModels;
            AssetId = assetId;
            ChallengeCompleteReward = challengeCompleteReward;
            ExpiredDateTimeUtc = expiredDateTimeUtc;
        }

        public int CellsQuantity => MapModels.Sum(m => m.CellsQuantity);

        /// <summary>
        /// Counts the cells in stages numbered up to the active index plus one; with three 10-cell
        /// stages and index 1 active, the result is 20.
        /// </summary>
        public int LastCellPosition {
            get {
                int activeStageNumber = GetIndexActiveBoard() + 1; // Adding 1 because all stageNumbers start from 1, but all indexes in array from 0
                return MapModels.Where(m => m.StageNumber <= activeStageNumber)
                    .Sum(m => m.CellsQuantity);
            }
        }

        /// <summary>
        /// Adds the cells of stages numbered up to the active index, which are the stages before
        /// it; with 10-cell stages, index 1 active and local 3, the result is 13.
        /// </summary>
        public int GetGlobalPosition(int localPosition) {
            int activeStageNumber = GetIndexActiveBoard();
            int beforeCellsQuantity = MapModels.Where(m => m.StageNumber <= activeStageNumber)
                .Sum(m => m.CellsQuantity);
            return beforeCellsQuantity + localPosition;
        }

        /// <summary>
        /// Falls back to the last index when no map is Active, which is -1 for an empty array.
        /// </summary>
        public int GetIndexActiveBoard() {
            var lastStage = MapModels.Length - 1;
            for (int i = lastStage; i >= 0; i--) {
                if (MapModels[i].State == BoardInfoState.Active)
                    return i;
            }
            return lastStage;
        }

        public bool IsLastBoard() {
            var lastStageNumberInChallenge = MapModels.Max(map => map.StageNumber);
            foreach (var map in MapModels) {
                if (map.State == BoardInfoState.Active && map.StageNumber == lastStageNumberInChallenge)
                    return true;
            }
            return false;
        }

        public void CompleteAllBoards() {
            MapModels.Each(model => {
                model.SetCompletedState();
            });
        }

    }
}
