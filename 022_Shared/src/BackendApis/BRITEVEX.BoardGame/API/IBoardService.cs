/*
 * Board game service contract: it exposes the board type, whether the board is enabled and its
 * expiration time, and asynchronously loads full info, moves for a given active board, short info
 * and user state.
 */
using System;
using System.Threading.Tasks;
using BRITEVEX.BoardGame.API.Enum;
using BRITEVEX.BoardGame.API.Model;

namespace BRITEVEX.BoardGame.API
{
    public interface IBoardService
    {
        BoardType BoardType { get; }
        bool IsBoardEnabled { get; }
        DateTime ExpirationTime { get; }
        Task<BoardGameFullInfoModel> GetInfo();
        Task<BoardMovesModel> GetBoardMovesModel(int activeBoard);
        Task<BoardShortInfoModel> GetBoardShortInfoModel();
        Task<BoardUserStateModel> GetBoardUserState();
    }
}
