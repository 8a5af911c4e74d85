/*
 * Registers UI scoping services with an Autofac ContainerBuilder. The lifetime scope provider uses
 * Autofac's default of a new instance per resolve, while the UI factory and control resolver get
 * one instance per lifetime scope. ScopedUiFactoryUiFactoryConfiguration exposes the same
 * registrations through IScopedUiFactoryConfiguration.
 */
using Autofac;
using ContentSystem.Scenes;
using SYDENOR.Common.View;
using BRITEVEX.Viper.Extensions.Lifetime;
using BRITEVEX.Viper.Extensions.View;

namespace BRITEVEX.Viper.Extensions.Bootstrap
{
    public static class ViperConfiguration
    {
        public static void ConfigureBuilder(ContainerBuilder builder)
        {
            builder
                .RegisterType<CurrentLifetimeScopeProvider>()
                .As<ICurrentLifetimeScopeProvider>();
            builder
                .RegisterType<ScopedUiFactory>()
                .As<IUIFactory>()
                .InstancePerLifetimeScope();
            builder
                .RegisterType<ScopedUiControlResolver>()
                .As<IUiControlResolver>()
                .InstancePerLifetimeScope();
        }
    }

    public class ScopedUiFactoryUiFactoryConfiguration : IScopedUiFactoryConfiguration
    {
        public void ConfigureBuilder(ContainerBuilder builder)
        {
            ViperConfiguration.ConfigureBuilder(builder);
        }
    }
}
