using Autofac;

namespace BRITEVEX.Viper.Extensions.Bootstrap
{
    /// <summary>
    /// Registers the UI factory a lifetime scope creates its views with (ScopedUiFactoryUiFactoryConfiguration: the
    /// scoped UI factory and control resolver of ViperConfiguration); the bootstrapper registers one.
    /// </summary>
    public interface IScopedUiFactoryConfiguration
    {
        void ConfigureBuilder(ContainerBuilder builder);
    }
}
