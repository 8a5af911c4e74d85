/*
 * Registers the event bus service, its command and error-handler factories, its configuration and
 * several command proxies with Autofac.
 */
using Autofac;
using EventBus;
using EventBus.Extensions.Commands;
using EventBus.Extensions.RemoteApi;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.EventBusExtensions.Topics;
using BRITEVEX.Jackpot.API.Proxy;

namespace BRITEVEX.Shared.CompositionModules
{
    public class EventBusModule : IModuleBootstrapper
    {
        public void Register(ContainerBuilder builder)
        {
            // One shared EventBusService serves all three interfaces, so publishers and
            // subscribers resolved through different interfaces talk to the same instance.
            builder.RegisterType<EventBusService>().As<IEventBusService>().As<IEventBusPublisher>().As<IEventBusSubscriber>().SingleInstance();
            // No lifetime is given, so Autofac's default applies and each resolve gets a new
            // proxy, unlike the single shared proxy storage below.
            builder.RegisterType<GenericCommandProxy>().AsSelf();
            builder.RegisterType<EventBusProxyStorage>().SingleInstance();
            builder.RegisterType<EventBusCommandsFactory>().As<IEventBusCommandsFactory>();
            builder.RegisterType<EventBusErrorHandlersFactory>().As<IEventBusErrorHandlersFactory>();
            builder.RegisterType<EventBusConfiguration>().As<IEventBusConfiguration>();
            // Late object registrations
            builder.RegisterType<LateGenericCommandProxy>();
            builder.RegisterType<RunJackpotMinigameProxy>();
            builder.RegisterType<CreateJackpotMinigameProxy>();
            builder.RegisterType<ShowCashLinkWinPopupProxy>();
        }
    }
}
