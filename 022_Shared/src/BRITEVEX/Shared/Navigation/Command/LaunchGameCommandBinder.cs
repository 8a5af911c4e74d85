/*
 * Routes bus commands on the "SM.Machines:MachinesActivity" topic: "LaunchGame" goes to
 * LaunchGameCommand and "LaunchGameWithNavigation" to LaunchGameWithNavigationCommand, and each
 * binding is finished with Build.
 */
using EventBus;
using BRITEVEX.EventBusExtensions.Commands;

namespace BRITEVEX.Shared.Navigation.Command
{
    public class LaunchGameCommandBinder : GenericCommandBinder
    {
        public LaunchGameCommandBinder(IEventBusSubscriber subscriber) : base(subscriber, "SM.Machines:MachinesActivity")
        {
            Bind("LaunchGame")
                .To<LaunchGameCommand>()
                .Build();

            Bind("LaunchGameWithNavigation")
                .To<LaunchGameWithNavigationCommand>()
                .Build();
        }
    }
}
