/*
 * Registers SocialNetworkBase as the ISocialNetwork implementation, one instance per lifetime
 * scope tagged "Authenticated"; Autofac fails to resolve it outside such a scope.
 */
using Autofac;
using JetBrains.Annotations;
using BRITEVEX.AutofacExtensions;
using SocialNetwork;

namespace BRITEVEX.Social.Bootstrap
{
    [UsedImplicitly( ImplicitUseTargetFlags.WithMembers )]
    public class AuthenticatedAsNonSocialUserModule : IModuleBootstrapper
    {
        public void Register( ContainerBuilder builder )
        {
            builder.RegisterType<SocialNetworkBase>()
                   .As<ISocialNetwork>()
                   .InstancePerMatchingLifetimeScope( "Authenticated" );
        }
    }
}
