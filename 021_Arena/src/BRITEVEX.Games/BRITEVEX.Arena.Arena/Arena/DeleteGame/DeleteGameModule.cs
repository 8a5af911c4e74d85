/*
 * Registers the game deletion types with Autofac: both delete commands, the bus command as
 * IEventBusCommand and as itself, and one shared binder instance.
 */
using Autofac;
using EventBus.Extensions.Commands;
using BRITEVEX.AutofacExtensions;

namespace BRITEVEX.Arena.Arena.Arena.DeleteGame
{
    public class DeleteGameModule : IModuleBootstrapper
    {
        public void Register(ContainerBuilder builder)
        {
            builder.RegisterType<DeleteGameResourcesCommand>();
            builder.RegisterType<DeleteGameResourcesWithConfirmationPopupCommand>();

            builder.RegisterType<DeleteGameBusCommand>().As<IEventBusCommand>().AsSelf();

            builder.RegisterType<DeleteGameCommandBinder>()
                .As<IEventBusCommandsBinder>().SingleInstance();
        }
    }
}
