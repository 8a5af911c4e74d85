/*
 * Registers the skipping controller as the implementation of the first-login deeplink controller.
 * ExternallyOwned means the container does not dispose it, so whoever resolves it is responsible
 * for disposal.
 */
using Autofac;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.AutofacExtensions;

namespace BRITEVEX.Shared.Deeplinking.Social
{
    public class SocialDeeplinkingModule : IModuleBootstrapper
    {
        public void Register(ContainerBuilder builder)
        {
            builder
                .RegisterType<SkipHandlingDeeplinkOnFirstLoginController>()
                .As<HandleDeeplinkOnFirstLoginController>()
                .ExternallyOwned();
        }
    }
}
