/*
 * Registers OneConnect services with Autofac. Settings get one container-wide instance, and the
 * profile provider is exposed under both its reader and mutator interfaces, sharing one instance
 * within each lifetime scope tagged Authenticated.
 */
using Autofac;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.Shared.Settings;
using SYDENOR.Common.SocialNetwork;
using BRITEVEX.Shared.OneConnect.Model;

namespace BRITEVEX.Shared.OneConnect.Bootstrap
{
    public class OneConnectBootstrapper : IModuleBootstrapper
    {
        public void Register(ContainerBuilder builder)
        {
            builder.RegisterType<OneConnectSettings>().SingleInstance();

            builder.RegisterType<OneConnectProfileProvider>()
                .As<IOneConnectProfileProvider>()
                .As<IOneConnectProfileMutator>()
                .InstancePerMatchingLifetimeScope("Authenticated");
        }
    }
}
