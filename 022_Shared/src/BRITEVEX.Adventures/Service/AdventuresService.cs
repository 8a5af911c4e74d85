using System;
using System.Linq;
using System.Threading.Tasks;
using SYDENOR.Common.Logging;
using BRITEVEX.Adventures.API.API;
using BRITEVEX.Adventures.API.Dto.ShortInfo;
using BRITEVEX.Adventures.Model.ShortInfo;
using XLog;

namespace BRITEVEX.Adventures.Service
{
    /// <summary>
    /// The lobby's view of the adventures: the missions' short info from the adventures API, kept until the next fetch.
    /// A fetch that fails leaves the lobby with no adventures (Empty), so the icon stays away.
    /// </summary>
    public class AdventuresService : IAdventuresService
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(AdventuresService));

        private readonly IAdventuresApi _adventuresApi;
        private MissionsShortInfoModel _cachedInfo = MissionsShortInfoModel.Empty;

        public AdventuresService(IAdventuresApi adventuresApi)
        {
            _adventuresApi = adventuresApi;
        }

        public MissionsShortInfoModel GetAdventureLobbyCachedInfo()
        {
            return _cachedInfo;
        }

        public async Task<MissionsShortInfoModel> UpdateAdventureLobbyInfo()
        {
            MissionInfoDto[] missions;
            try
            {
                missions = await _adventuresApi.GetMissionsShortInfo();
            }
            catch (Exception e)
            {
                Log.Warn(LogCategory.Feature, "Adventures short info request failed", e);
                return _cachedInfo = MissionsShortInfoModel.Empty;
            }

            var receivedAt = DateTime.UtcNow;
            var running = (missions ?? new MissionInfoDto[0])
                .Where(m => m != null && m.timeToFinish > 0)
                .Select(m => new MissionShortInfoModel(
                    m.id,
                    m.name,
                    // the time left in seconds, as the server gives its other timeToFinish (the boosters')
                    receivedAt + TimeSpan.FromSeconds(m.timeToFinish),
                    m.started))
                .ToArray();

            _cachedInfo = running.Length == 0 ? MissionsShortInfoModel.Empty : new MissionsShortInfoModel(running);
            return _cachedInfo;
        }
    }
}
