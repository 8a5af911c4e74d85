/*
 * Immutable description of one command route: topic, event name, ordered command types, a map from
 * error type to handler type, the response event name and a parallel flag. Every builder method
 * returns a new instance and leaves the original unchanged, so callers must keep the value it
 * returns.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace EventBus.Extensions.Commands
{
    public class CommandBinding
    {
        public CommandBinding(string topic, string eventName, IEnumerable<Type> commandTypes, IReadOnlyDictionary<Type, Type> errorHandlers,
            string responseEventName, bool inParallel)
        {
            Topic = topic;
            EventName = eventName;
            // The sequence is copied into an array here, so later changes to the source do not
            // affect this binding.
            CommandTypes = commandTypes.ToArray();
            // The dictionary is stored as given, without a copy.
            ErrorHandlers = errorHandlers;
            ResponseEventName = responseEventName;
            InParallel = inParallel;
        }

        /// <summary>
        /// Shortcut for a single command with no error handlers, run in sequence.
        /// </summary>
        public CommandBinding(string topic, string eventName, Type commandType, string responseEventName)
            : this(topic, eventName, new[] { commandType }, new ReadOnlyDictionary<Type, Type>(new Dictionary<Type, Type>()), responseEventName, false)
        {
        }

        public string Topic { get; }
        public string EventName { get; }
        public IEnumerable<Type> CommandTypes { get; }
        public IReadOnlyDictionary<Type, Type> ErrorHandlers { get; }
        public string ResponseEventName { get; }
        public bool InParallel { get; }

        public CommandBinding AddCommand<TCommand>() where TCommand : IEventBusCommand
        {
            return new CommandBinding(Topic, EventName, CommandTypes.Concat(new[] { typeof(TCommand) }), ErrorHandlers, ResponseEventName, InParallel);
        }

        public CommandBinding AddErrorHandler<TError, THandler>() where THandler : IEventBusErrorHandler
        {
            // Builds a new map, so adding the same error type twice keeps only the handler added
            // last.
            var handlers = ErrorHandlers.ToDictionary(p => p.Key, p => p.Value);
            handlers[typeof(TError)] = typeof(THandler);
            return new CommandBinding(Topic, EventName, CommandTypes, new ReadOnlyDictionary<Type, Type>(handlers), ResponseEventName, InParallel);
        }

        /// <summary>
        /// Only InParallel changes; every other value is carried over.
        /// </summary>
        public CommandBinding AsParallel()
        {
            return new CommandBinding(Topic, EventName, CommandTypes, ErrorHandlers, ResponseEventName, true);
        }

        public CommandBinding AsSequence()
        {
            return new CommandBinding(Topic, EventName, CommandTypes, ErrorHandlers, ResponseEventName, false);
        }
    }
}
