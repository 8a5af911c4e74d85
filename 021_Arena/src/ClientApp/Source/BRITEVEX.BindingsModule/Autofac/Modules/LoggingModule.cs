/*
 * Binds ILogSender to ToCardsLogSender. RenvatraLogSender is reachable only by its own type, so
 * ILogSender never resolves to it. LogSettings is one shared instance.
 */
using Autofac;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.Shared.Dev.Logging;

namespace BRITEVEX.Arena.CompositionModules
{
    public class LoggingModule : IModuleBootstrapper
    {
        public void Register(ContainerBuilder builder)
        {
            builder.RegisterType<ToCardsLogSender>().As<ILogSender>();
            builder.RegisterType<RenvatraLogSender>();
            builder.RegisterType<LogSettings>().SingleInstance();
        }
    }
}
