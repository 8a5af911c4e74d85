using Autofac;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.Relogin.API.Settings;
using BRITEVEX.Relogin.Command;

namespace BRITEVEX.Relogin.Bootstrap
{
    /// <summary>
    /// The relogin's own parts, as NetworkModule registers it beside the executor: its settings (one for the app:
    /// the sessions-killed controller and the executor share the in-progress and skipped flags) and the notifier
    /// that hands a relogin's session to the authenticated session.
    /// </summary>
    public class ReloginBootstrapper : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<ReloginExecutorSettings>().SingleInstance();
            builder.RegisterType<ReloginNotifier>().InstancePerMatchingLifetimeScope(Lifetime.Authenticated);
        }
    }
}
