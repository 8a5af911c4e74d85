/*
 * Registers the settings popup controller, which is not disposed by the container, and the view
 * binding builder and settings set provider, which get a new instance for each resolve.
 */
using Autofac;
using BRITEVEX.Arena.Arena;
using BRITEVEX.Arena.Arena.Settings.Config;
using BRITEVEX.Arena.Arena.Settings.View.Builder;
using BRITEVEX.AutofacExtensions;

namespace BRITEVEX.Arena.CompositionModules
{
    public class SettingsPopupModule : IModuleBootstrapper
    {
        public void Register(ContainerBuilder builder)
        {
            builder.RegisterType<SettingsPopupController>().ExternallyOwned();

            builder.RegisterType<SettingViewBindingBuilder>().As<ISettingViewBindingBuilder>();
            builder.RegisterType<SettingsSetProvider>().As<ISettingsSetProvider>();
        }
    }
}
