/*
 * Registers the Facebook implementations of ISocialNetwork and IFacebookFeatures so that each
 * lifetime scope tagged "Authenticated" gets one shared instance of each.
 */
using Autofac;
using BRITEVEX.AutofacExtensions;
using SocialNetwork;
using SocialNetwork.Facebook;

namespace BRITEVEX.Social.Facebook.Bootstrap
{
    public class AuthenticatedAsFacebookUserModule : IModuleBootstrapper
    {
        public void Register(ContainerBuilder builder)
        {
            RegisterSocialApi(builder);
        }

        private static void RegisterSocialApi(ContainerBuilder builder)
        {
            // Autofac cannot resolve these services outside a scope tagged "Authenticated".
            builder.RegisterType<FacebookSocialNetwork>()
                   .As<ISocialNetwork>()
                   .InstancePerMatchingLifetimeScope("Authenticated");

            builder.RegisterType<FacebookSocialNetworkFeatures>()
                   .As<IFacebookFeatures>()
                   .InstancePerMatchingLifetimeScope("Authenticated");
        }
    }
}
