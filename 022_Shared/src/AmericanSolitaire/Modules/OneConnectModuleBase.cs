/*
 * Registers the connection service stack, with the TaskScheduler supplied by a subclass. The
 * shared IOneConnect is one facade over a decorator that wraps the REST client together with that
 * scheduler. Settings and dialog messages are built from other container services when they are
 * resolved.
 */
using System.Threading.Tasks;
using Autofac;
using Browser.Ng.Dialogs;
using DynamicConfig;
using OneConnect;
using BRITEVEX.AutofacExtensions;
using SM.MultiLanguage.API.Resolver;
using BRITEVEX.Shared.OneConnect.Controller;
using BRITEVEX.Shared.OneConnect.Model;
using BRITEVEX.Shared.OneConnect.Service;
using SYDENOR.Common.Env;

namespace BRITEVEX.Shared.CompositionModules
{
    public abstract class OneConnectModuleBase : IModuleBootstrapper
    {
        private readonly TaskScheduler _scheduler;

        protected OneConnectModuleBase(TaskScheduler scheduler)
        {
            _scheduler = scheduler;
        }

        /// <summary>
        /// Virtual so that a subclass can add registrations; an override should call this base to
        /// keep the registrations below.
        /// </summary>
        public virtual void Register(ContainerBuilder builder)
        {
            builder.RegisterType<RestOneConnect>();

            // ExternallyOwned means the container never disposes the controller, so whoever
            // resolves it owns its disposal.
            builder.RegisterType<OneConnectLoginController>()
                .ExternallyOwned();

            builder.RegisterType<OneConnectService>()
                .As<IOneConnectService>();

            builder.RegisterType<OneConnectFeatureFilter>();

            builder.RegisterType<DialogMessagesBuilder>();

            // No lifetime is set, so each resolve builds new settings from the current config,
            // device info and resolved language.
            builder.Register(c => new OneConnectSettingsBuilder(
                        c.Resolve<IDynamicConfig>(),
                        c.Resolve<IDeviceInfo>(),
                        c.Resolve<IIsoStandardLanguageResolver>().Language
                    )
                    .Build())
                .As<IOneConnectSettings>();

            builder.Register(c => c.Resolve<DialogMessagesBuilder>().Build());

            // SingleInstance means the REST client is resolved once, inside this lambda, and every
            // consumer shares the same wrapped instance and scheduler.
            builder
                .Register(c => new OneConnectFacade(
                    new OneConnectActiveObjectDecorator(
                        c.Resolve<RestOneConnect>(),
                        _scheduler
                    )
                ))
                .As<IOneConnect>()
                .SingleInstance();
        }
    }
}
