/*
 * Registers the UI configuration pipeline. The configurator, loader, filter factory and model
 * builder are created anew for each resolve, while the configuration API lives once per
 * "Authenticated" scope.
 */
using Autofac;
using BRITEVEX.Arena.UiConfigurations;
using BRITEVEX.Arena.UiConfigurations.Filters;
using BRITEVEX.Arena.UiConfigurations.Settings;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.Shared.API;

namespace BRITEVEX.Arena.CompositionModules
{
    public class UiConfigurationModule : IModuleBootstrapper
    {
        public void Register(ContainerBuilder builder)
        {
            builder.RegisterType<UiConfigurator>().As<IUiConfigurator>();
            builder.RegisterType<WithNoCacheUiConfiguration>().As<IUiConfigurationApi>().InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<UiConfigLoader>().As<IUiConfigLoader>();
            // One instance serves the whole container, so it outlives every "Authenticated" scope
            // and keeps its state across sessions.
            builder.RegisterType<UiSettingsProvider>().As<IUiSettingsProvider>().SingleInstance(); 
            builder.RegisterType<UiFilterFactory>().As<IUiFilterFactory>();
            builder.RegisterType<UiSettingsModelBuilder>().As<IUiSettingsModelBuilder>();
        }
    }
}
