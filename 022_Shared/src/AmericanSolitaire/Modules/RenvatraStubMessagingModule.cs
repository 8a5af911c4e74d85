using Autofac;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.Messaging;
using BRITEVEX.Shared.Collectibles;
using BRITEVEX.Shared.Messaging;

namespace BRITEVEX.Shared.CompositionModules
{
    public sealed class RenvatraStubMessagingModule : IModuleBootstrapper
    {
        public void Register(ContainerBuilder builder)
        {
            // Resolving any of these outside a scope tagged as the authenticated session fails.
            builder.RegisterType<RenvatraMessagingServiceStub>()
                .As<IRenvatraMessagingService>()
                .InstancePerMatchingLifetimeScope(AutofacLifeTimeScopes.AuthenticatedSessionScope);

            builder.RegisterType<RenvatraMessagingDebugServiceStub>()
                .As<IRenvatraMessagingDebugService>()
                .InstancePerMatchingLifetimeScope(AutofacLifeTimeScopes.AuthenticatedSessionScope);

            builder.RegisterType<CollectiblesMessagingDebugServiceStub>()
                .As<ICollectiblesMessagingDebugService>()
                .InstancePerMatchingLifetimeScope(AutofacLifeTimeScopes.AuthenticatedSessionScope);
        }
    }
}
