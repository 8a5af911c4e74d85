/*
 * Contract exposing an expiration time and an async fetch of the board short info model.
 */
using System;
using System.Threading.Tasks;
using BRITEVEX.BoardGame.API.Model;

namespace SM.SlotoTales.API.Service
{
    public interface ISlotoTalesService
    {
        DateTime ExpirationTime { get; }

        Task<BoardShortInfoModel> GetBoardShortInfoModel();
    }
}
