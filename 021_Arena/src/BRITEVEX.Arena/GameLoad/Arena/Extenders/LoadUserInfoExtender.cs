/*
 * Awaits user info initialization, passes the initialized service to event streaming, then
 * publishes it under "UserInfo", which InitPushServiceExtender and
 * RunRemoteResourceManagerExtender read as IUserInfoProvider. A failing initialization stops the
 * node before either step.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Utils.TaskResultNode;
using BRITEVEX.Shared.Analytics;
using SM.UserInfo;
using BRITEVEX.Shared.API.UserInfo;

namespace BRITEVEX.Arena.Load.Extenders
{
    public class LoadUserInfoExtender : TaskResultNodeBase
    {
        private readonly UserInfoService _userInfoService;
        private readonly EventStreamingInitializer _eventStreamingInitializer;

        public LoadUserInfoExtender(UserInfoService userInfoService, EventStreamingInitializer eventStreamingInitializer)
        {
            _userInfoService = userInfoService;
            _eventStreamingInitializer = eventStreamingInitializer;
        }

        public override async Task Execute()
        {
            await _userInfoService.InitUserInfo();
            _eventStreamingInitializer.InitUserInfo(_userInfoService);
            
            SetResult("UserInfo", _userInfoService);
        }
    }
}
