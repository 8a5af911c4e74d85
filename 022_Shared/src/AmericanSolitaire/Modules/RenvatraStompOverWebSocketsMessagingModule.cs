/*
 * Wires messaging over STOMP on WebSockets into Autofac. Settings, backoff and the task factory
 * are container-wide singletons. The connection, messenger, sender, acknowledger and services
 * exist once per authenticated session scope, so resolving them outside a scope with that tag
 * fails. The raw connection and messenger are registered under names, and decorators wrap them and
 * take over the public interfaces, so consumers get the decorated instances. Converters and
 * payload extractors are created anew for each dependent.
 */
using System;
using System.Threading.Tasks;
using Autofac;
using Autofac.Core;
using Messaging;
using Messaging.Stomp;
using Messaging.Stomp.Frames;
using Messaging.WebSockets;
using WebSockets;
using Evtero;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.Messaging;
using BRITEVEX.Messaging.Fallback;
using BRITEVEX.Messaging.Stomp;
using BRITEVEX.Messaging.WebSockets;
using BRITEVEX.Shared.Collectibles;

namespace BRITEVEX.Shared.CompositionModules
{
    public sealed class RenvatraStompOverWebSocketsMessagingModule : IModuleBootstrapper
    {
        public void Register(ContainerBuilder builder)
        {
            builder.RegisterType<RenvatraStompSettings>().As<IStompSettings>().SingleInstance();
            builder.RegisterType<RenvatraMessagingSettings>().SingleInstance();
            // Built once, when the singleton is first resolved, from the settings' MaxLockout,
            // EffectiveAttemptCount and MaxAttemptCount.
            builder.Register(ctx =>
                {
                    var settings = ctx.Resolve<RenvatraMessagingSettings>();
                    return new HorizontalAsymptoteBackoffConfiguration(settings.MaxLockout, settings.EffectiveAttemptCount, settings.MaxAttemptCount);
                })
                .As<IBackoffConfiguration>()
                .SingleInstance();

            // Default lifetime, so each consumer gets its own categorizer and its own listener.
            builder.RegisterType<RenvatraMessagingErrorCategorizer>().As<IErrorRecognizer>();
            builder.RegisterType<RenvatraMessageLifecycleListener>().As<IMessageLifecycleListener>();

            // One strategy per session scope is shared under its own interface and under the
            // generic connect-strategy interface typed by STOMP connect and disconnect data.
            builder.RegisterType<RenvatraStompMessagingConnectStrategy>()
                .As<IRenvatraStompMessagingConnectStrategy>()
                .As<IMessagingConnectStrategy<StompConnectData<WebSocketConnectData>, StompDisconnectData<WebSocketDisconnectData>>>()
                .InstancePerMatchingLifetimeScope(AutofacLifeTimeScopes.AuthenticatedSessionScope);

            // Per-dependency, so each consumer gets its own converter and extractor instance.
            builder.RegisterType<RenvatraJsonConverter<StompMessage>>()
                .As<IMessageConverter<StompMessage, JsonPayload>>()
                .InstancePerDependency();

            builder.RegisterType<RenvatraStompMessagePayloadExtractor>()
                .As<IRawMessagePayloadExtractor<StompMessage, RenvatraJsonMessageDto>>()
                .InstancePerDependency();

            // Activation sets the factory's SynchronizationContext to the game thread context, so
            // Game must be resolvable the first time this singleton is built; as a singleton, this
            // happens once.
            builder.RegisterType<AmbientTaskFactory<Task<bool>>>()
                .SingleInstance()
                .OnActivated(args => args.Instance.SynchronizationContext = args.Context.Resolve<Game>().Platform.GameThreadEnvironment.SynchronizationContext);

            // One WebSocket connection per session scope serves both the generic connection
            // interface and IWebSocketConnection.
            builder.RegisterType<WebSocketConnection>()
                .As<IConnection<WebSocketConnectData, WebSocketDisconnectData>>()
                .As<IWebSocketConnection>()
                .InstancePerMatchingLifetimeScope(AutofacLifeTimeScopes.AuthenticatedSessionScope);
            builder.RegisterType<WebSocketMessenger>()
                .As<IRawMessenger<WebSocketMessage>>()
                .As<IWebSocketMessenger>()
                .InstancePerMatchingLifetimeScope(AutofacLifeTimeScopes.AuthenticatedSessionScope);

            // One STOMP messenger per session is shared under both the raw STOMP messenger
            // interface and IStompMessenger.
            builder.RegisterType<StompOverWebSocketsMessenger>()
                .As<IRawMessenger<StompMessage>>()
                .As<IStompMessenger>()
                .InstancePerMatchingLifetimeScope(AutofacLifeTimeScopes.AuthenticatedSessionScope);

            builder.RegisterType<StompAcknowledger>()
                .As<IStompAcknowledger>()
                .InstancePerMatchingLifetimeScope(AutofacLifeTimeScopes.AuthenticatedSessionScope);

            builder.RegisterType<StompOverWebSocketsSender>()
                .As<IStompSender>()
                .InstancePerMatchingLifetimeScope(AutofacLifeTimeScopes.AuthenticatedSessionScope);

            // Registered only under the name, so a plain resolve of IStompOverWebSocketsConnection
            // reaches the decorator below rather than this type.
            builder.RegisterType<StompOverWebSocketsConnection>()
                .Named<IStompOverWebSocketsConnection>("IStompOverWebSocketsConnection")
                .InstancePerMatchingLifetimeScope(AutofacLifeTimeScopes.AuthenticatedSessionScope);

            // Wraps the named connection in a synchronization decorator and exposes it as the
            // generic connection, the STOMP connection and IStompOverWebSocketsConnection, so
            // every consumer in a session shares that one decorated object.
            builder.RegisterDecorator<IStompOverWebSocketsConnection>(connection => new StompOverWebSocketsConnectionSynchronizationDecorator(connection), "IStompOverWebSocketsConnection")
                .As<IConnection<StompConnectData<WebSocketConnectData>, StompDisconnectData<WebSocketDisconnectData>>>()
                .As<IStompConnection<WebSocketConnectData, WebSocketDisconnectData>>()
                .As<IStompOverWebSocketsConnection>()
                .InstancePerMatchingLifetimeScope(AutofacLifeTimeScopes.AuthenticatedSessionScope);

            // True only for messages whose frame is a StompMessageFrame; every other frame type
            // gives false.
            var predicate = new Predicate<StompMessage>(message => message.Frame is StompMessageFrame);
            // The constructor receives the predicate by type. Any bool parameter is filled from
            // the settings' AcknowledgeEverything at resolve time. The result is kept under the
            // name IMessenger for the decorator below.
            builder.RegisterType<Messenger<StompMessage, JsonPayload>>()
                .Named<IMessenger>("IMessenger")
                .WithParameter(new TypedParameter(typeof(Predicate<StompMessage>), predicate))
                .WithParameter((info, _) => info.ParameterType == typeof(bool), (_, ctx) => ctx.Resolve<RenvatraMessagingSettings>().AcknowledgeEverything)
                .InstancePerMatchingLifetimeScope(AutofacLifeTimeScopes.AuthenticatedSessionScope);

            // FallbackMessenger wraps the named messenger together with the singleton task
            // factory, so IMessenger and IFallbackMessenger resolve to the same decorated instance
            // per session.
            builder.RegisterDecorator<IMessenger>((c, executor) => new FallbackMessenger(executor, c.Resolve<AmbientTaskFactory<Task<bool>>>()), fromKey: "IMessenger")
                .As<IFallbackMessenger>()
                .As<IMessenger>()
                .InstancePerMatchingLifetimeScope(AutofacLifeTimeScopes.AuthenticatedSessionScope);

            // One messaging service per session is exposed under two interfaces.
            builder.RegisterType<RenvatraStompMessagingService>()
                .As<IRenvatraMessagingService>()
                .As<IRenvatraStompMessagingService>()
                .InstancePerMatchingLifetimeScope(AutofacLifeTimeScopes.AuthenticatedSessionScope);

            builder.RegisterType<RestMessagesApi>()
                .As<IRestMessagesApi>()
                .InstancePerMatchingLifetimeScope(AutofacLifeTimeScopes.AuthenticatedSessionScope);

            // The fallback service is typed by STOMP connect and disconnect data, matching the
            // connect strategy above.
            builder.RegisterType<RenvatraMessagingFallbackService<StompConnectData<WebSocketConnectData>, StompDisconnectData<WebSocketDisconnectData>>>()
                .As<IRenvatraMessagingFallbackService>()
                .InstancePerMatchingLifetimeScope(AutofacLifeTimeScopes.AuthenticatedSessionScope);

            builder.RegisterType<RenvatraWebSocketChannelAdditionalDataProvider>()
                .As<IAdditionalDataProvider>()
                .InstancePerMatchingLifetimeScope(AutofacLifeTimeScopes.AuthenticatedSessionScope);

            // The three debug services below use the same per-session lifetime as the services
            // above.
            builder.RegisterType<RenvatraStompMessagingDebugService>()
                .As<IRenvatraMessagingDebugService>()
                .InstancePerMatchingLifetimeScope(AutofacLifeTimeScopes.AuthenticatedSessionScope);

            builder.RegisterType<CollectiblesStompMessagingDebugService>()
                .As<ICollectiblesMessagingDebugService>()
                .InstancePerMatchingLifetimeScope(AutofacLifeTimeScopes.AuthenticatedSessionScope);

            builder.RegisterType<RawMessengerDebugService>()
                .As<IRenvatraRawMessengerDebugService>()
                .InstancePerMatchingLifetimeScope(AutofacLifeTimeScopes.AuthenticatedSessionScope);
        }
    }
}
