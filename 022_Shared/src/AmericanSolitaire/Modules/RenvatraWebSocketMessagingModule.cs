/*
 * Wires messaging over plain WebSockets, without STOMP, into Autofac. Settings, backoff and the
 * task factory are singletons, while the connection, messenger, services and debug services exist
 * once per authenticated session scope. Only the connection is decorated: the raw type sits under
 * a name, and a synchronization decorator serves IWebSocketConnection. The messenger is registered
 * directly as IMessenger with a text-only filter and no fallback wrapper.
 */
using System;
using System.Threading.Tasks;
using Autofac;
using Autofac.Core;
using Messaging;
using Messaging.WebSockets;
using WebSockets;
using Evtero;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.Messaging;
using BRITEVEX.Messaging.Fallback;
using BRITEVEX.Messaging.WebSockets;
using BRITEVEX.Shared.Collectibles;

namespace BRITEVEX.Shared.CompositionModules
{
    public sealed class RenvatraWebSocketMessagingModule : IModuleBootstrapper
    {
        public void Register(ContainerBuilder builder)
        {
            builder.RegisterType<RenvatraMessagingSettings>().SingleInstance();
            // Built once, on first resolve, from the same three settings values that the STOMP
            // module uses.
            builder.Register(ctx =>
                {
                    var settings = ctx.Resolve<RenvatraMessagingSettings>();
                    return new HorizontalAsymptoteBackoffConfiguration(settings.MaxLockout, settings.EffectiveAttemptCount, settings.MaxAttemptCount);
                })
                .As<IBackoffConfiguration>()
                .SingleInstance();

            builder.RegisterType<RenvatraMessagingErrorCategorizer>().As<IErrorRecognizer>();
            builder.RegisterType<RenvatraMessageLifecycleListener>().As<IMessageLifecycleListener>();

            // One strategy per session is shared under its own interface and under the
            // connect-strategy interface typed by WebSocket connect and disconnect data.
            builder.RegisterType<RenvatraWebSocketsMessagingConnectStrategy>()
                .As<IRenvatraWebSocketsMessagingConnectStrategy>()
                .As<IMessagingConnectStrategy<WebSocketConnectData, WebSocketDisconnectData>>()
                .InstancePerMatchingLifetimeScope(AutofacLifeTimeScopes.AuthenticatedSessionScope);

            // The converter and extractor work on raw WebSocket messages and are created anew for
            // each consumer.
            builder.RegisterType<RenvatraJsonConverter<WebSocketMessage>>()
                .As<IMessageConverter<WebSocketMessage, JsonPayload>>()
                .InstancePerDependency();

            builder.RegisterType<RenvatraWebSocketMessagePayloadExtractor>()
                .As<IRawMessagePayloadExtractor<WebSocketMessage, RenvatraJsonMessageDto>>()
                .InstancePerDependency();

            // Game must be resolvable when this singleton first activates, because activation
            // copies the game thread's SynchronizationContext into it.
            builder.RegisterType<AmbientTaskFactory<Task<bool>>>()
                .SingleInstance()
                .OnActivated(args => args.Instance.SynchronizationContext = args.Context.Resolve<Game>().Platform.GameThreadEnvironment.SynchronizationContext);

            builder.RegisterType<WebSocketMessenger>()
                .As<IRawMessenger<WebSocketMessage>>()
                .As<IWebSocketMessenger>()
                .InstancePerMatchingLifetimeScope(AutofacLifeTimeScopes.AuthenticatedSessionScope);

            // Only the named registration exists here, so an unnamed IWebSocketConnection resolve
            // reaches the decorator below.
            builder.RegisterType<WebSocketConnection>()
                .Named<IWebSocketConnection>("IWebSocketConnection")
                .InstancePerMatchingLifetimeScope(AutofacLifeTimeScopes.AuthenticatedSessionScope);

            // Unlike in the STOMP module, the decorated connection is exposed only as
            // IWebSocketConnection and not as the generic connection interface.
            builder.RegisterDecorator<IWebSocketConnection>(connection => new WebSocketConnectionSynchronizationDecorator(connection), "IWebSocketConnection")
                .As<IWebSocketConnection>()
                .InstancePerMatchingLifetimeScope(AutofacLifeTimeScopes.AuthenticatedSessionScope);

            // The messenger receives this filter by type; it is true only for messages whose
            // IsTextMessage is set.
            var predicate = new Predicate<WebSocketMessage>(message => message.IsTextMessage);
            // Registered directly as IMessenger with no fallback decorator, so consumers get this
            // messenger itself.
            builder.RegisterType<Messenger<WebSocketMessage, JsonPayload>>()
                .As<IMessenger>()
                .WithParameter(new TypedParameter(typeof(Predicate<WebSocketMessage>), predicate))
                .InstancePerMatchingLifetimeScope(AutofacLifeTimeScopes.AuthenticatedSessionScope);

            builder.RegisterType<RenvatraWebSocketsMessagingService>()
                .As<IRenvatraWebSocketsMessagingService>()
                .As<IRenvatraMessagingService>()
                .InstancePerMatchingLifetimeScope(AutofacLifeTimeScopes.AuthenticatedSessionScope);

            // The fallback service is typed by WebSocket connect and disconnect data to match the
            // connect strategy above.
            builder.RegisterType<RenvatraMessagingFallbackService<WebSocketConnectData, WebSocketDisconnectData>>()
                .As<IRenvatraMessagingFallbackService>()
                .InstancePerMatchingLifetimeScope(AutofacLifeTimeScopes.AuthenticatedSessionScope);

            builder.RegisterType<RestMessagesApi>()
                .As<IRestMessagesApi>()
                .InstancePerMatchingLifetimeScope(AutofacLifeTimeScopes.AuthenticatedSessionScope);

            builder.RegisterType<RenvatraWebSocketChannelAdditionalDataProvider>()
                .As<IAdditionalDataProvider>()
                .InstancePerMatchingLifetimeScope(AutofacLifeTimeScopes.AuthenticatedSessionScope);

            builder.RegisterType<RenvatraWebSocketsMessagingDebugService>()
                .As<IRenvatraMessagingDebugService>()
                .InstancePerMatchingLifetimeScope(AutofacLifeTimeScopes.AuthenticatedSessionScope);

            builder.RegisterType<CollectiblesWebSocketsMessagingDebugService>()
                .As<ICollectiblesMessagingDebugService>()
                .InstancePerMatchingLifetimeScope(AutofacLifeTimeScopes.AuthenticatedSessionScope);
        }
    }
}
