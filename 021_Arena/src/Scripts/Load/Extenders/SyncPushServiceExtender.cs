/*
 * Collects the balance, the loyalty service and the user info from earlier load results, and
 * passes them with the game session and the social profile provider to PushUserInfo.Update. Only
 * after that update does it await the push service's SetupUserData. A failure in either call
 * propagates out of Execute.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Utils.TaskResultNode;
using BRITEVEX.Arena.Load.Interfaces;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.Contracts.Notifications;
using BRITEVEX.Contracts.SocialNetwork;
using BRITEVEX.Contracts.UserInfo;
using BRITEVEX.Shared.Notifications;
using BRITEVEX.Trs.API.Contracts.Service;
using XLog;

namespace BRITEVEX.Arena.Load.Extenders
{
    public class SyncPushServiceExtender : TaskResultNodeBase
    {
        /// <summary>
        /// Held through the contract interface IGameSession, while the other extenders inject the
        /// concrete GameSession.
        /// </summary>
        private readonly BRITEVEX.Contracts.Session.IGameSession _gameSession;
        private readonly IPushService _pushService;
        private readonly ISocialNetworkProfileProvider _socialNetworkProfileProvider;
            
        public SyncPushServiceExtender(BRITEVEX.Contracts.Session.IGameSession gameSession,
                                       IPushService pushService,
                                       ISocialNetworkProfileProvider socialNetworkProfileProvider)
        {
            _gameSession = gameSession;
            _pushService = pushService;
            _socialNetworkProfileProvider = socialNetworkProfileProvider;
        }
        
        public override async Task Execute()
        {
            // Each as-cast gives null when the named result is absent, and these nulls go on to
            // PushUserInfo.Update unchecked.
            var balanceModel = GetResult(RepositoryNames.BalanceModel) as IBalance; 
            // UpdateLoyaltyExtender stores its service under this same literal key after its
            // update finishes, so this step depends on it having run first.
            var loyaltyService = GetResult("ILoyaltyService") as ILoyaltyService;
            var userInfo = GetResult(RepositoryNames.UserInfo) as IUserInfoProvider;
            
            await SyncPushService(userInfo, balanceModel, loyaltyService);
        }
        
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(SyncPushServiceExtender));
        
        private async Task SyncPushService(IUserInfoProvider userInfoProvider,
                                           IBalance balance,
                                           ILoyaltyService loyaltyService)
        {
            Log.Info(LogCategory.Application | LogCategory.ThirdParty | LogCategory.Init, "Setup Device Tags and Custom Fields");
            
            // Update is synchronous and runs before SetupUserData, so the user data is refreshed
            // before the push service setup begins.
            PushUserInfo.Update(userInfoProvider, balance, _gameSession, loyaltyService, _socialNetworkProfileProvider);
            await _pushService.SetupUserData();
        }
    }
}
