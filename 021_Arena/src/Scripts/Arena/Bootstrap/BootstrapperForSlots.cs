/*
 * Adds slot-machine registrations to a scope that already exists. It registers the types on a new
 * builder and then writes them into the scope's component registry. The popup, notification and
 * preloader controllers are externally owned, so the container does not dispose them.
 */
using Evtero;
using SYDENOR.Common;
using BRITEVEX.Machines.Controllers;
using BRITEVEX.Machines.Controllers.Popups;
using BRITEVEX.Machines.Controllers.PreloaderStrategy;
using BRITEVEX.Machines.Load;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Wheel.Service;
using Autofac;
using Core.Storage;

namespace BRITEVEX.Arena.Bootstrap
{
    public class OldBootstrapperForSlots
    {
        public void Register (ILifetimeScope scope)
        {
            var builder = new ContainerBuilder ();

            builder.RegisterType<SlotPreloaderStrategy>();
            // The override check runs inside the lambda, so it is read each time the provider is
            // resolved. When override mode is off, the remote resources directory is passed for
            // both directory arguments.
            builder.Register(ctx => new GameContentProvider(ctx.Resolve<Evtero.Game>(), ctx.Resolve<GameContentHierarchyBuilder>(), ctx.ResolveNamed<IDirectory>("RemoteResourcesDirectory"),
                RemoteResourcesMode.IsOverride ? ctx.ResolveNamed<IDirectory>("RemoteResourcesOverrideDirectory") : ctx.ResolveNamed<IDirectory>("RemoteResourcesDirectory"))).As<IGameContentProvider>();

            builder.RegisterType<MachineUnlockedPopupController> ().ExternallyOwned ();
            builder.RegisterType<MachineUnlockedNotificationController> ().ExternallyOwned ();

            builder.RegisterType<ScatterRequestCommand> ();
            builder.RegisterType<StartGameRequestCommand> ();
            builder.RegisterType<MachineGamePreloaderController> ().ExternallyOwned ();

            // This must come after every registration above; anything added to the builder
            // afterwards never reaches the scope.
            builder.Update (scope.ComponentRegistry);
        }
    }
}
