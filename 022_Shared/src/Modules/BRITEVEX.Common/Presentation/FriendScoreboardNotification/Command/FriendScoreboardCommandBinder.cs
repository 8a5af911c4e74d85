/*
 * Registers the CreateFriendScoreboardNotification command under the "SM.FriendScoreboard" binder
 * name, routing it to CreateFriendScoreboardNotificationCommand.
 */
using EventBus;
using BRITEVEX.EventBusExtensions.Commands;

namespace BRITEVEX.Shared.FriendScoreboard.Command
{
    public class FriendScoreboardCommandBinder : GenericCommandBinder
    {
        public FriendScoreboardCommandBinder(IEventBusSubscriber subscriber)
            : base(subscriber, "SM.FriendScoreboard")
        {
            Bind("CreateFriendScoreboardNotification").To<CreateFriendScoreboardNotificationCommand>().Build();
        }
    }
}
