/*
 * Subclasses provide Bindings. BindAll subscribes one handler per binding to CommandCall events on
 * that binding's topic and event name, and each handler stamps its binding onto the call.
 * EventBusCommandsProxy publishes such a call and reads the binding back. Dispose removes all of
 * these subscriptions.
 */
using System;
using System.Collections.Generic;
using EventBus.Extensions.RemoteApi;

namespace EventBus.Extensions.Commands
{
    public abstract class BaseCommandBinder : IEventBusCommandsBinder
    {
        private readonly IEventBusSubscriber _subscriber;
        private readonly List<IDisposable> _subscriptions = new List<IDisposable>();

        protected BaseCommandBinder(IEventBusSubscriber subscriber)
        {
            _subscriber = subscriber;
        }

        public abstract IEnumerable<CommandBinding> Bindings { get; }

        public void BindAll()
        {
            // A second BindAll does nothing while subscriptions exist. If Bindings is empty the
            // count stays 0, so each call enumerates it again.
            if (_subscriptions.Count > 0)
            {
                return;
            }
            foreach (CommandBinding binding in Bindings)
            {
                // Each foreach iteration has its own binding variable, so every handler stamps its
                // own binding.
                _subscriptions.Add(_subscriber.Subscribe<CommandCall>(binding.Topic, binding.EventName, call => call.Bind(binding)));
            }
        }

        public void Dispose()
        {
            foreach (IDisposable subscription in _subscriptions)
            {
                subscription.Dispose();
            }
            // Clearing the list lets a later BindAll subscribe again.
            _subscriptions.Clear();
        }
    }
}
