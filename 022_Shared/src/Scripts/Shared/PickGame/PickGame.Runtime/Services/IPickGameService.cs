/*
 * Fetches board info by game id and type, returns cached board info by type alone, and submits a
 * pick of one item id.
 */
using BRITEVEX.PickGame.API.Enum;
using BRITEVEX.PickGame.API.Model;
using System.Threading.Tasks;

namespace BRITEVEX.PickGame.API.Service
{
    public interface IPickGameService
    {
        Task<PickGameBoardInfoModel> GetBoardInfo(long pickGameId, PickGameType type);

         PickGameBoardInfoModel GetCachedBoardInfo(PickGameType type);

        Task<PickGamePickItemModel> PickItem(long pickGameId, int itemId, PickGameType type);
    }
}
