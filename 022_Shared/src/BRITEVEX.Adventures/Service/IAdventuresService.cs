using System.Threading.Tasks;
using BRITEVEX.Adventures.Model.ShortInfo;

namespace BRITEVEX.Adventures.Service
{
    public interface IAdventuresService
    {
        /// <summary>The adventures last fetched (Empty before the first fetch).</summary>
        MissionsShortInfoModel GetAdventureLobbyCachedInfo();

        /// <summary>Fetches the running adventures from the server and keeps them.</summary>
        Task<MissionsShortInfoModel> UpdateAdventureLobbyInfo();
    }
}
