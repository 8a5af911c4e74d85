/*
 * Registers lobby background settings and provider as single instances, each shared by every
 * consumer in the container.
 */
using Autofac;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.Arena.Backgrounds;

namespace BRITEVEX.Arena.CompositionModules
{
    public class LobbyBackgroundModule : IModuleBootstrapper
    {
        public void Register(ContainerBuilder builder)
        {
            builder.RegisterType<LobbyBackgroundSettings>().SingleInstance();
            builder.RegisterType<LobbyBackgroundProvider>().SingleInstance();
        }
    }
}
