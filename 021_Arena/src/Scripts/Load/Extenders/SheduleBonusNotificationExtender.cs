/*
 * Schedules the local bonus notification. It uses the bonus model that an earlier step stored
 * under BonusModel, together with the current login mode and the first name from the
 * social-network profile.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Utils.TaskResultNode;
using BRITEVEX.Contracts.Session;
using BRITEVEX.Contracts.SocialNetwork;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Notifications;

namespace BRITEVEX.Arena.Load.Extenders
{
    public class SheduleBonusNotificationExtender : TaskResultNodeBase
    {
        private readonly LocalNotificationsScheduler _localNotificationsScheduler;
        private readonly ILoginModeProvider _loginModeProvider;
        private readonly ISocialNetworkProfileProvider _socialNetworkProfileProvider;
        
        public SheduleBonusNotificationExtender(LocalNotificationsScheduler localNotificationsScheduler,
                                                ILoginModeProvider loginModeProvider,
                                                ISocialNetworkProfileProvider socialNetworkProfileProvider)
        {
            _localNotificationsScheduler = localNotificationsScheduler;
            _loginModeProvider = loginModeProvider;
            _socialNetworkProfileProvider = socialNetworkProfileProvider;
        }
        
        public override Task Execute()
        {
            // A missing or mistyped result becomes null and is passed on unchanged.
            // UpdateBonusModelExtender stores this entry, so it has to run first.
            var bonus = GetResult(RepositoryNames.BonusModel) as BonusModel;
            // The login mode and first name are read at this moment, so they reflect the
            // providers' state when this step runs.
            _localNotificationsScheduler.ScheduleBonusNotification(bonus, _loginModeProvider.Current, _socialNetworkProfileProvider.FirstName);
            
            return Task.FromResult(Task.CompletedTask);
        }
    }
}
