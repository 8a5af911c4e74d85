using System;
using System.Threading.Tasks;
using BRITEVEX.BoardGame.API.Model;

namespace SM.SlotoTales.API.Service
{
    /// <summary>
    /// The SlotoTales board (a board game: its short info is the board game's <see cref="BoardShortInfoModel"/>) as the
    /// lobby's icon asks it (SlotoTalesIconController): the running board's short info (<see cref="BoardShortInfoModel.Empty"/>
    /// when there is none) and when the feature ends, in UTC.
    /// </summary>
    public interface ISlotoTalesService
    {
        DateTime ExpirationTime { get; }

        Task<BoardShortInfoModel> GetBoardShortInfoModel();
    }
}
