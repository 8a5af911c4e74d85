/*
 * Register only forwards to LoadInternal, which adds no registrations, so loading this module
 * leaves the builder unchanged.
 */
using Autofac;
using BRITEVEX.AutofacExtensions;


namespace BRITEVEX.Arena.CompositionModules
{

    public class DevModule : IModuleBootstrapper
    {
        public void Register(ContainerBuilder builder)
        {
            this.LoadInternal(builder);
        }

        private void LoadInternal(ContainerBuilder builder)
        {
        }
    }
}
