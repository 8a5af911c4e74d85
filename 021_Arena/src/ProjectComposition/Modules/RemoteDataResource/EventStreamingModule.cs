/*
 * Wires event streaming into the container. A sender is built on each resolution from a configured
 * service URL and the HTTP service. One shared streaming service initializes the shared config
 * when it is first built, and an initializer is scoped to the authenticated session.
 */
using Autofac;
using SYDENOR.Common;
using SYDENOR.Common.Env;
using BRITEVEX.Shared.Analytics.EventStreaming;

namespace BRITEVEX.Arena.CompositionModules
{
    public class EventStreamingModule : Module
    {
        // FIELDS

        private static readonly System.Func<IComponentContext, EventSender> OnEventSenderActivating =
            c => new EventSender(c.Resolve<DynamicConfig.IDynamicConfig>().Get<string>("event_streaming:service_url"),
                        c.Resolve<Core.Http.HttpService>());

        /// <summary>
        /// Runs once, when the singleton streaming service is first built, so
        /// ConfigEventStreaming.Init completes before that service is returned.
        /// </summary>
        private static readonly System.Action<Autofac.Core.IActivatedEventArgs<EventStreaming.EventStreamingService>> OnEventStreamingActivated =
            args => args.Context.Resolve<ConfigEventStreaming>().Init();

        // Autofac

        protected override void Load(ContainerBuilder builder)
        {
            builder.Register(OnEventSenderActivating)
                .As<EventStreaming.IEventSender>();
            builder.RegisterType<EventStreaming.EventModelFormatter>();
            builder.RegisterType<EventStreaming.EventDispatcher>();
            builder.RegisterType<EventStreaming.EventStreamingService>()
                .As<EventStreaming.IEventStreaming>()
                .SingleInstance()
                .OnActivated(OnEventStreamingActivated);
            builder.RegisterType<ConfigEventStreaming>()
                .SingleInstance();
            builder.RegisterType<EventStreamingInitializer>()
                .InstancePerMatchingLifetimeScope(BRITEVEX.Shared.Env.LifetimeScope.Authenticated);
        }
    }
}
