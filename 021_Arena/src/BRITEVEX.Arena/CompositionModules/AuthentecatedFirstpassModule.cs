/*
 * Registers the authenticated first-pass flow controller, which the container creates but never
 * disposes. It also binds MessagingInitializer as the IAuthenticatedFirstpassInitializer
 * implementation, with a new instance for each resolve.
 */
using Autofac;
using BRITEVEX.Arena.Init;
using BRITEVEX.Arena.Init.Firstpass;
using BRITEVEX.AutofacExtensions;

namespace BRITEVEX.Arena.CompositionModules
{
    public class AuthentecatedFirstpassModule : IModuleBootstrapper
    {
        #region Implementation of IModuleBootstrapper

        public void Register(ContainerBuilder builder)
        {
            builder.RegisterType<AuthenticatedFirstpassFlowController>()
                .ExternallyOwned();

            builder.RegisterType<MessagingInitializer>().As<IAuthenticatedFirstpassInitializer>();
        }

        #endregion
    }
}
