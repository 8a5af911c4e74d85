/*
 * Registers the game launch commands, their binder, the launch-source tag converter and one named
 * event bus command with Autofac.
 */
using Autofac;
using EventBus.Events.Data;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.EventBusExtensions.RequestCommands;
using BRITEVEX.Games.API.Command.LaunchGame;
using BRITEVEX.Shared.Contracts;
using BRITEVEX.Shared.Navigation.Command;
using BRITEVEX.Shared.Navigation.Converter;

namespace BRITEVEX.Shared.CompositionModules
{
    using EventBus = global::EventBus;
    public class LaunchGameModule : IModuleBootstrapper
    {
        public void Register(ContainerBuilder builder)
        {
            // Both commands are registered as IEventBusCommand, so resolving a collection yields
            // both, while a single resolve gets the last one registered.
            builder.RegisterType<LaunchGameCommand>()
                .As<EventBus.Extensions.Commands.IEventBusCommand>()
                .AsSelf();
            builder.RegisterType<LaunchGameWithNavigationCommand>()
                .As<EventBus.Extensions.Commands.IEventBusCommand>()
                .AsSelf();
            builder.RegisterType<LaunchGameProxy>()
                .AsSelf();
            // One binder is shared for the container's whole lifetime.
            builder.RegisterType<LaunchGameCommandBinder>()
                .As<EventBus.Extensions.Commands.IEventBusCommandsBinder>()
                .SingleInstance();
            builder.RegisterType<LaunchSourceToTagConverter>()
                .As<ILaunchSourceToTagConverter>();
            // Registers LaunchGameEventBusCommand with LaunchMachineParams as its parameter type
            // and UnitSerializable as its result type, under the two given strings, with null as
            // the last argument.
            builder.RegisterCommand<LaunchMachineParams, UnitSerializable, LaunchGameEventBusCommand>("SM.Machines", "LaunchMachine", null);
        }
    }
}
