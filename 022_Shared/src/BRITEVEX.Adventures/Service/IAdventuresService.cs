/*
 * Contract for reading cached adventure lobby mission summaries and for refreshing them
 * asynchronously.
 */
using System.Threading.Tasks;
using BRITEVEX.Adventures.Model.ShortInfo;

namespace BRITEVEX.Adventures.Service
{
    public interface IAdventuresService
    {
        MissionsShortInfoModel GetAdventureLobbyCachedInfo();

        Task<MissionsShortInfoModel> UpdateAdventureLobbyInfo();
    }
}
