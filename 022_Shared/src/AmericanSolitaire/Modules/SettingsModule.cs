/*
 * Registers app settings, gamer settings, the last-played games store and remote resource
 * settings, each with a different lifetime.
 */
using Autofac;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.Contracts.Games;
using BRITEVEX.Contracts.Settings;
using BRITEVEX.RemoteResourcesExtensions;
using BRITEVEX.Shared.Settings;

namespace BRITEVEX.Shared.CompositionModules
{
    public class SettingsModule : IModuleBootstrapper
    {
        public void Register(ContainerBuilder builder)
        {
            builder.RegisterType<AppSettings>()
                .As<IAppSettings>()
                .SingleInstance();

            // One GamerSettings per session scope serves both IGamerSettings and IGamer, so both
            // interfaces see the same state.
            builder.RegisterType<GamerSettings>()
                .As<IGamerSettings>()
                .As<IGamer>()
                .InstancePerMatchingLifetimeScope(AutofacLifeTimeScopes.AuthenticatedSessionScope);

            // Each new session scope gets a fresh in-memory store.
            builder.RegisterType<LastPlayedGamesMemoryStorage>()
                .As<ILastPlayedGamesStorage>()
                .InstancePerMatchingLifetimeScope(AutofacLifeTimeScopes.AuthenticatedSessionScope);

            // Default lifetime, so every resolve creates a new instance.
            builder.RegisterType<RemoteResourcesSettings>()
                .As<IRemoteResourcesSettings>();
        }
    }
}
