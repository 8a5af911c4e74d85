/*
 * Bridges one event-bus request topic and event name to a command resolved from Autofac. Subscribe
 * registers OnRequest with the bus. Each incoming request resolves a TCommand and returns its
 * Execute task as the response. Dispose releases the subscription.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using EventBus;
using EventBus.Events.Data;
using EventBus.Request.Subscribe;

namespace BRITEVEX.EventBusExtensions.RequestCommands {
    public class EventBusRequestCommandSubscriber<TArg, TResponse, TCommand>: IEventBusRequestCommandSubscriber where TArg : IFastDeserializable, new() 
        where TResponse : IFastSerializable where TCommand : IEventBusRequestCommand<TArg, TResponse> {
        private readonly IEventBusSubscriber _eventBusSubscriber;
        private readonly IComponentContext _componentContext;
        private readonly string _topic;
        private readonly string _eventName;
        private IDisposable _subscription;

        public EventBusRequestCommandSubscriber(IEventBusSubscriber eventBusSubscriber, IComponentContext componentContext, string topic,
            string eventName) {
            _eventBusSubscriber = eventBusSubscriber;
            _componentContext = componentContext;
            _topic = topic;
            _eventName = eventName;
        }
    
        /// <summary>
        /// The stored subscription acts as a guard, so repeated calls do not register duplicate
        /// handlers.
        /// </summary>
        public void Subscribe() {
            if (_subscription != null) {
                return;
            }

            _subscription = _eventBusSubscriber.SubscribeRequest<TArg, TResponse>(_topic, _eventName, OnRequest);
        }

        public void Dispose() {
            _subscription?.Dispose();
        }

        /// <summary>
        /// The command is resolved anew on every request, so its lifetime follows its Autofac
        /// registration. Under RegisterType().AsSelf() that means a new instance each time.
        /// </summary>
        private Task<TResponse> OnRequest(TArg arg, CancellationTokenSource cancellationTokenSource) {
            return _componentContext.Resolve<TCommand>().Execute(arg, cancellationTokenSource);
        }
    }
}
