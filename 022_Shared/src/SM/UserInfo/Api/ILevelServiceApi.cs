using System.Threading.Tasks;
using SM.UserInfo.Api.Dto;

namespace SM.UserInfo.Api
{
    /// <summary>
    /// The newer level service: the user's level with its progress and the next rewards, and the level-up that hands
    /// out the rewards of a reached level (the game mode answers it with LevelServiceGameModeApi).
    /// </summary>
    public interface ILevelServiceApi
    {
        Task<UserLevelInfoDto> GetUserLevelInfo();

        Task<UserLevelUpDto> DoLevelUp(int level);
    }
}
