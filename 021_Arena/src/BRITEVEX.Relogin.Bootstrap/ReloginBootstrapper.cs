/*
 * Autofac module for relogin: one ReloginExecutorSettings for the whole container, and one
 * ReloginNotifier per lifetime scope tagged Lifetime.Authenticated.
 */
using Autofac;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.Relogin.API.Settings;
using BRITEVEX.Relogin.Command;

namespace BRITEVEX.Relogin.Bootstrap
{
    public class ReloginBootstrapper : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<ReloginExecutorSettings>().SingleInstance();
            builder.RegisterType<ReloginNotifier>().InstancePerMatchingLifetimeScope(Lifetime.Authenticated);
        }
    }
}
