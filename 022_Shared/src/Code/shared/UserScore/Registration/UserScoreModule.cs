/*
 * Registers the user-score types with Autofac. The API client and the score service live once per
 * lifetime scope tagged "Authenticated", so commands resolved in that scope share one service.
 * UpdateBalanceCommand is also exposed as an event-bus command, and the binder that routes to it
 * is a single instance.
 */
using Autofac;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.Shared.UserScore.Api;
using BRITEVEX.Shared.UserScore.Command;
using BRITEVEX.Shared.UserScore.Service;

namespace BRITEVEX.Shared.UserScore.Registration
{
    public class UserScoreModule : IModuleBootstrapper
    {
        public void Register(ContainerBuilder builder)
        {
            builder.RegisterType<UserScoreApi>()
                .As<IUserScoreApi>()
                .InstancePerMatchingLifetimeScope("Authenticated");
            // AsSelf lets the commands take the concrete UserScoreService, and
            // AsImplementedInterfaces gives interface consumers that same per-scope instance.
            builder.RegisterType<UserScoreService>().AsSelf().AsImplementedInterfaces()
                .InstancePerMatchingLifetimeScope("Authenticated");

            builder.RegisterType<UpdateBalanceInSessionCommand>();
            builder.RegisterType<UpdateBalanceCommand>().AsSelf().As<global::EventBus.Extensions.Commands.IEventBusCommand>();
            builder.RegisterType<UserScoreCommandBinder>()
                .As<global::EventBus.Extensions.Commands.IEventBusCommandsBinder>()
                .SingleInstance();
        }
    }
}
