/*
 * Async adventures API: short info for all missions, full info for one mission by its long id, and
 * a call to proceed with a mission.
 */
using System.Threading.Tasks;
using BRITEVEX.Adventures.API.Dto;
using BRITEVEX.Adventures.API.Dto.FullInfo;
using BRITEVEX.Adventures.API.Dto.ShortInfo;

namespace BRITEVEX.Adventures.API.API
{
    public interface IAdventuresApi
    {
        Task<MissionInfoDto[]> GetMissionsShortInfo();
        Task<MissionFullInfoDto> GetMissionsFullInfo(long missionId);
        Task<ProceedResultDto> ProceedWithMission(long missionId);
    }
}
