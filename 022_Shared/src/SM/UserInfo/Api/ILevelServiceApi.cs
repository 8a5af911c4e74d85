/*
 * Async calls that fetch the user's level info and request a level-up.
 */
using System.Threading.Tasks;
using SM.UserInfo.Api.Dto;

namespace SM.UserInfo.Api
{
    public interface ILevelServiceApi
    {
        Task<UserLevelInfoDto> GetUserLevelInfo();

        Task<UserLevelUpDto> DoLevelUp(int level);
    }
}
