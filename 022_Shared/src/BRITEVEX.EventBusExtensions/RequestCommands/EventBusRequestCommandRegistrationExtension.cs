/*
 * Autofac extensions that wire an event-bus request command into the container. Each call
 * registers a subscriber that is generic over the argument, response and command types. It passes
 * the topic and event name as constructor parameters. It also registers the command type itself,
 * so the subscriber can resolve it for each request. A null or empty scope name falls back to
 * "Authenticated".
 */
using Autofac;

namespace BRITEVEX.EventBusExtensions.RequestCommands {
    public static class EventBusRequestCommandRegistrationExtension {
        /// <summary>
        /// There is one subscriber for each lifetime scope tagged with the resolved scope name, and
        /// that name is also recorded as metadata. Resolving the subscriber outside such a scope
        /// fails in Autofac.
        /// </summary>
        public static void RegisterCommand<TArg, TResponse, TCommand>(this ContainerBuilder builder, string topic, string eventName, string scopeName = null) where TArg : EventBus.Events.Data.IFastDeserializable, new() where TResponse : EventBus.Events.Data.IFastSerializable where TCommand : IEventBusRequestCommand<TArg, TResponse> {
            var resultScopeName = string.IsNullOrEmpty(scopeName) ? "Authenticated" : scopeName;
            builder.RegisterType<EventBusRequestCommandSubscriber<TArg, TResponse, TCommand>>()
                .WithParameter("topic", topic)
                .WithParameter("eventName", eventName)
                .WithMetadata("scopeName", resultScopeName)
                .As<IEventBusRequestCommandSubscriber>()
                .InstancePerMatchingLifetimeScope(resultScopeName);
            builder.RegisterType<TCommand>().AsSelf();
        }
        
        /// <summary>
        /// Identical to RegisterCommand, except that the subscriber is exposed as
        /// ILateEventBusRequestCommandSubscriber.
        /// </summary>
        public static void RegisterLateCommand<TArg, TResponse, TCommand>(this ContainerBuilder builder, string topic, string eventName, string scopeName = null) where TArg : EventBus.Events.Data.IFastDeserializable, new() where TResponse : EventBus.Events.Data.IFastSerializable where TCommand : IEventBusRequestCommand<TArg, TResponse> {
            var resultScopeName = string.IsNullOrEmpty(scopeName) ? "Authenticated" : scopeName;
            builder.RegisterType<EventBusRequestCommandSubscriber<TArg, TResponse, TCommand>>()
                .WithParameter("topic", topic)
                .WithParameter("eventName", eventName)
                .WithMetadata("scopeName", resultScopeName)
                .As<ILateEventBusRequestCommandSubscriber>()
                .InstancePerMatchingLifetimeScope(resultScopeName);
            builder.RegisterType<TCommand>().AsSelf();
        }
    }
}
