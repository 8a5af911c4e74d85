/*
 * Binds the command name "UpdateBalance", under the "UserInfoService" group, to
 * UpdateBalanceCommand on the given subscriber.
 */
using EventBus;
using BRITEVEX.EventBusExtensions.Commands;

namespace BRITEVEX.Shared.API.UserInfo.Commands
{
    public class UserInfoCommandBinder : GenericCommandBinder
    {
        public UserInfoCommandBinder(IEventBusSubscriber subscriber)
            : base(subscriber, "UserInfoService")
        {
            Bind("UpdateBalance").To<UpdateBalanceCommand>().Build();
        }
    }
}
