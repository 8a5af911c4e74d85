/*
 * Contract for asynchronously fetching a UserLevelInfoDto.
 */
using System.Threading.Tasks;
using BRITEVEX.Shared.API.UserInfo.Level;

namespace BRITEVEX.Shared.API.UserInfo
{
    public interface ILevelServiceApi
    {
        Task<UserLevelInfoDto> GetUserLevelInfo();
    }
}
