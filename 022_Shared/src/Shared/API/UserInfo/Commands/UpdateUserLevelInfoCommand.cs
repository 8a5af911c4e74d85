/*
 * Fetches user info and, only when a result comes back, hands the user info service itself to the
 * event streaming initializer.
 */
using System.Threading.Tasks;
using BRITEVEX.Shared.Analytics;

namespace BRITEVEX.Shared.API.UserInfo.Commands
{
    public class UpdateUserLevelInfoCommand
    {
        private readonly UserInfoService _userInfoService;
        private readonly EventStreamingInitializer _eventStreamingInitializer;
        public UpdateUserLevelInfoCommand(UserInfoService userInfoService, EventStreamingInitializer eventStreamingInitializer)
        {
            _userInfoService = userInfoService;
            _eventStreamingInitializer = eventStreamingInitializer;
        }

        public async Task Execute()
        {
            var userInfoDto = await _userInfoService.GetUserInfoWithPossibleEmptyData();
            // The returned DTO serves only as a presence check; a null result skips
            // initialisation, and the call completes without error.
            if (userInfoDto != null)
            {
                _eventStreamingInitializer.InitUserInfo(_userInfoService);
            }
        }
    }
}
