/*
 * Registers in-game notifications. The repository is exposed as a consumer interface and, under a
 * name, as a producer interface. The producer is then wrapped in a decorator that is given the
 * remote assets handler. A creation command and a single-instance binder join the event bus.
 */
using Autofac;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.InGameNotifications.API.Contracts.Repository;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using BRITEVEX.Shared.InGameNotifications.Command;
using BRITEVEX.Shared.InGameNotifications.Controller;
using BRITEVEX.Shared.InGameNotifications.Repository;
using EventBus.Extensions.Commands;

namespace BRITEVEX.Arena.CompositionModules
{
    public class InGameNotificationsModule : IModuleBootstrapper
    {
        public void Register(ContainerBuilder builder)
        {
            builder.RegisterType<InGameNotificationController>().ExternallyOwned();
            // One registration carries both services. Inside one "Authenticated" scope, the
            // consumer view and the producer wrapped below share the same repository instance.
            builder.RegisterType<InGameNotificationsRepository>().As<IInGameNotificationsRepositoryConsumer>().Named<IInGameNotificationsRepositoryProducer>("InGameNotificationsRepository").InstancePerMatchingLifetimeScope("Authenticated");
            // This decorator reads the producer named "InGameNotificationsRepository". With no
            // target key, Autofac exposes the wrapped result as the default
            // IInGameNotificationsRepositoryProducer, so unnamed producer requests receive
            // GenericInGameNotificationsDecorator around the repository.
            builder.RegisterDecorator<IInGameNotificationsRepositoryProducer>((c,inner) => new GenericInGameNotificationsDecorator(inner, c.Resolve<IRemoteAssetsHandler>()), "InGameNotificationsRepository");
            builder.RegisterType<CreateInGameNotificationsCommand>().AsSelf().As<IEventBusCommand>();
            builder.RegisterType<InGameNotificationsCommandBinder>().As<IEventBusCommandsBinder>().SingleInstance();
        }
    }
}
