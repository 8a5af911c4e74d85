/*
 * For a OneConnect-authenticated session, registers exactly what
 * AuthenticatedAsNonSocialUserModule registers and adds nothing of its own.
 */
using BRITEVEX.AutofacExtensions;
using BRITEVEX.Social.Bootstrap;

namespace BRITEVEX.Social.OneConnect.Bootstrap
{
    public class AuthenticatedAsOneConnectUserModule : IModuleBootstrapper
    {
        public void Register(Autofac.ContainerBuilder builder)
        {
            builder.RegisterModule(new AuthenticatedAsNonSocialUserModule());
        }
    }
}
