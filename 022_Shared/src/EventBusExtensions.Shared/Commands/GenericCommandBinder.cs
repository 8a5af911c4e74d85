/*
 * Lets a derived binder declare, through Bind and a fluent builder, which command types handle an
 * event name on one topic, in parallel or in sequence, with error handlers per result type. Each
 * builder starts from an empty binding whose response event name is the event name plus
 * "_response". That binding is only added to Bindings when Build is called. The topic defaults to
 * "Commands" unless the constructor is given another.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using EventBus;
using EventBus.Extensions.Commands;

namespace BRITEVEX.EventBusExtensions.Commands
{
    public class GenericCommandBinder : BaseCommandBinder
    {
        private readonly List<CommandBindingBuilder> _builders = new List<CommandBindingBuilder>();
        private readonly IList<CommandBinding> _bindings = new List<CommandBinding>();
        private readonly string _topic;

        protected class CommandBindingBuilder
        {
            public readonly string EventName;
            public readonly string Topic;
            public readonly GenericCommandBinder Binder;
            public CommandBinding Binding;

            public CommandBindingBuilder(string eventName, string topic, GenericCommandBinder binder)
            {
                EventName = eventName;
                Topic = topic;
                Binder = binder;
                // Starts with no commands and no handlers; for event "Spin" the response event
                // name is "Spin_response".
                Binding = new CommandBinding(Topic, eventName, new List<Type>()
                    , new ReadOnlyDictionary<Type, Type>(new Dictionary<Type, Type>()),
                    string.Concat(EventName, "_response"), false);
            }

            [Obsolete("Use IEventBusRequestCommand instead. Details: https://wiki.example/display/DOCS/Modules+handbook#Moduleshandbook-EventBusRequestCommand")]
            public CommandBindingBuilder To<TType>()
                where TType : IEventBusCommand
            {
                // Each call stores back the binding it returns, so chained calls build on each
                // other's changes.
                Binding = Binding.AddCommand<TType>();
                return this;
            }

            /// <summary>
            /// TError is the result type that triggers handler TType.
            /// </summary>
            public CommandBindingBuilder OnError<TError, TType>()
                where TType : IEventBusErrorHandler
            {
                Binding = Binding.AddErrorHandler<TError, TType>();
                return this;
            }

            public CommandBindingBuilder InParallel()
            {
                Binding = Binding.AsParallel();
                return this;
            }

            public CommandBindingBuilder InSequence()
            {
                Binding = Binding.AsSequence();
                return this;
            }

            /// <summary>
            /// Without this call the binding is never added to Bindings.
            /// </summary>
            public void Build()
            {
                Binder._bindings.Add(Binding);
            }
        }

        public GenericCommandBinder(IEventBusSubscriber subscriber, string topic = "Commands") : base(subscriber)
        {
            _topic = topic;
        }

        protected CommandBindingBuilder Bind(string eventName)
        {
            var builder = new CommandBindingBuilder(eventName, _topic, this);
            _builders.Add(builder);
            return builder;
        }

        public override IEnumerable<CommandBinding> Bindings => _bindings;
    }
}
