/*
 * Registers the Facebook controller as the first-login deeplink controller, externally owned so
 * the container never disposes it.
 */
using Autofac;

namespace BRITEVEX.Shared.Deeplinking.Social.Facebook.Bootstrap
{
    public class FacebookDeeplinkingModule : BRITEVEX.AutofacExtensions.IModuleBootstrapper
    {
        public void Register(ContainerBuilder builder)
        {
            builder.RegisterType<HandleFacebookDeeplinkOnFirstLoginController>().As<HandleDeeplinkOnFirstLoginController>().ExternallyOwned();
        }
    }
}
