/*
 * Registers the friend scoreboard controller, plus its model builder, API facade and events
 * aggregator. Those three are each shared once per "Authenticated" scope.
 */
using Autofac;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.Arena.FriendScoreboard;
using BRITEVEX.Shared.FriendScoreboard;
using BRITEVEX.Arena.Arena.Events;

namespace BRITEVEX.Arena.CompositionModules
{
    public class FriendScoreboardModule : IModuleBootstrapper
    {
        public virtual void Register(ContainerBuilder builder)
        {
            builder.RegisterType<FriendScoreboardController>().ExternallyOwned();
            // AsSelf matches the default service, so the builder and facade resolve only by their
            // concrete types.
            builder.RegisterType<FriendScoreboardModelBuilder>().AsSelf().InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<FriendScoreboardApiFacade>().AsSelf().InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<ScoreboardEventsAggregator>().InstancePerMatchingLifetimeScope("Authenticated");
        }
    }
}
