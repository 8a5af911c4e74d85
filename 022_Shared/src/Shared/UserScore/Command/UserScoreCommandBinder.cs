/*
 * Subscribes under the "UserInfoService" name and routes the "UpdateBalance" command to
 * UpdateBalanceCommand.
 */
using EventBus;
using BRITEVEX.EventBusExtensions.Commands;

namespace BRITEVEX.Shared.UserScore.Command
{
    public class UserScoreCommandBinder : GenericCommandBinder
    {
        public UserScoreCommandBinder(IEventBusSubscriber subscriber) : base(subscriber, "UserInfoService")
        {
            Bind("UpdateBalance").To<UpdateBalanceCommand>()
                .Build();
        }
    }
}
