/*
 * Hook that adds registrations to an Autofac ContainerBuilder.
 */
using Autofac;

namespace BRITEVEX.Viper.Extensions.Bootstrap
{
    public interface IScopedUiFactoryConfiguration
    {
        void ConfigureBuilder(ContainerBuilder builder);
    }
}
