/*
 * Combines a challenge's stage storage with the current game model. BoardGameModel bundles user
 * and board state with the expiry, challenge id and status. AddRows keeps both sides in step: it
 * moves the user's position forward by whole rows and grows the board's row count by the same
 * amount.
 */
using System;
using BRITEVEX.BoardGame.API.Enum;

namespace BRITEVEX.BoardGame.API.Model {

    public class BoardGameFullInfoModel {

        public static BoardGameFullInfoModel Empty = new BoardGameFullInfoModel(BoardStorage.Empty, BoardGameModel.Empty);

        public readonly BoardStorage Storage;
        public readonly BoardGameModel GameModel;

        public BoardGameFullInfoModel(BoardStorage storage, BoardGameModel gameModel) {
            Storage = storage;
            GameModel = gameModel;
        }
    }

    public class BoardGameModel {
        public static readonly BoardGameModel Empty = new BoardGameModel(BRITEVEX.BoardGame.API.Model.UserState.Empty, BRITEVEX.BoardGame.API.Model.BoardState.Empty, DateTime.MinValue, string.Empty, BoardStatus.Nothing);
        public readonly BoardState BoardState;
        public readonly UserState UserState;

        public readonly DateTime ExpiredDateTimeUtc;

        public readonly string ChallengeId;
        public readonly BoardStatus Status;

        public BoardGameModel(UserState userState, BoardState boardState, DateTime expiredDateTimeUtc, string challengeId, BoardStatus status) {
            UserState = userState;
            BoardState = boardState;
            ExpiredDateTimeUtc = expiredDateTimeUtc;
            ChallengeId = challengeId;
            Status = status;
        }

        public bool IsEmpty => this == Empty;

        /// <summary>
        /// With 5 columns and an amount of 2, the user moves 10 cells and the board gains 2 rows.
        /// </summary>
        public void AddRows(int amount) {
            UserState.ShiftPosition(amount * BoardState.ColumnsQuantity);
            BoardState.AddRows(amount);
        }

    }

}
