/*
 * Builds asset keys for a doors game and its boards. With PickGameId 7 and CurrentBoardId 3, the
 * current, previous and next keys are "doorsgame_7_board_3", "doorsgame_7_board_2" and
 * "doorsgame_7_board_4", and the general key is "doorsgame_7".
 */
using System;
using BRITEVEX.PickGame.API.Model;

namespace BRITEVEX.DoorsGame.API
{
    public static class DoorsGameDynamicAssetsKeyFactory
    {
        public static string CurrentBoardAssetKey(PickGameBoardInfoModel board) => GetAssetKey(board.PickGameId, board.CurrentBoardId);
        public static string PreviousBoardAssetKey(PickGameBoardInfoModel board) => GetAssetKey(board.PickGameId, board.CurrentBoardId - 1);
        public static string NextBoardAssetKey(PickGameBoardInfoModel board) => GetAssetKey(board.PickGameId, board.CurrentBoardId + 1);

        static string GetAssetKey(int gameId, int boardId)
        {
            string gameIdStr = gameId.ToString();
            string boardIdStr = boardId.ToString();

            return $"doorsgame_{gameIdStr}_board_{boardIdStr}";
        }

        public static string GetGeneralAssetKey(int pickGameId)
            => String.Format("doorsgame_{0}", pickGameId);
    }
}
