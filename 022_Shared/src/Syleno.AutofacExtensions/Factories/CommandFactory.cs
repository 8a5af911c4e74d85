/*
 * Resolves commands from Autofac, with an optional scope override, and adds cancellation-aware
 * helpers on top. CommandFactory logs and rethrows resolution errors. The extension methods wrap
 * Get in an OperationResult and run the command delegate only when that result reports
 * IsCompleted.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Core;
using SYDENOR.Common.UI;
using Autofac;
using XLog;

namespace BRITEVEX.AutofacExtensions.Factories
{
    public class CommandFactory : ICommandFactory
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(CommandFactory));

        private readonly IComponentContext _componentContext;
        /// <summary>
        /// Set by WithScope; when non-null, it replaces the constructor context for Get.
        /// </summary>
        private ILifetimeScope _scope;

        public CommandFactory(IComponentContext componentContext)
        {
            Log.Info($"Resolved in scope {(componentContext as ILifetimeScope)?.Tag}");

            _componentContext = componentContext;
        }

        /// <summary>
        /// Stores the scope on this same instance and returns it, so the override stays in force
        /// for every later Get on this factory, not just the chained call.
        /// </summary>
        public ICommandFactory WithScope(ILifetimeScope scope)
        {
            _scope = scope;
            return this;
        }
        
        public T Get<T>()
        {
            var scope = _scope ?? _componentContext;
            try
            {
                T command = scope.Resolve<T>();
                return command;
            }
            catch (Exception e)
            {
                // Marks the log message when the override scope was the one used.
                var isOverride = _scope != null ? "OVERRIDDEN" : "";
                Log.Error($"Exception during resolving {typeof(T).Name} in {isOverride} scope {(scope as ILifetimeScope)?.Tag}", e);
                throw;
            }
        }
        
        /// <summary>
        /// Resolves from the constructor context; only ObjectDisposedException turns into false
        /// with a null command, and other exceptions propagate.
        /// </summary>
        public bool TryGet<T>(out T command)
            where T : class
        {
            try
            {
                command = _componentContext.Resolve<T>();
                return true;
            }
            catch (ObjectDisposedException e)
            {
                Log.Error($"Command {typeof(T).Name} cannot be resolved", e);
            }
            command = default(T);
            return false;
        }
    }

    public static class CommandFactoryExtensions
    {
        /// <summary>
        /// If the token is already cancelled, resolution is skipped and an empty result is
        /// returned. A resolution error also becomes an empty result when the token has been
        /// cancelled by then; otherwise it is rethrown.
        /// </summary>
        public static OperationResult<T> Get<T>(this ICommandFactory commandFactory, CancellationToken cancellationToken)
        {
            if(cancellationToken.IsCancellationRequested)
                return new OperationResult<T>();

            try
            {
                return new OperationResult<T>(commandFactory.Get<T>());
            }
            catch (Exception)
            {
                if(cancellationToken.IsCancellationRequested)
                    return new OperationResult<T>();
                
                throw;
            }
        }

        /// <summary>
        /// Calls execute only when the result reports IsCompleted; otherwise nothing runs.
        /// </summary>
        public static void Execute<TCommand>(this ICommandFactory commandFactory, Action<TCommand> execute, CancellationToken cancellationToken)
        {
            var command = commandFactory.Get<TCommand>(cancellationToken);
            if (command.IsCompleted)
                execute(command.Result);
        }
        
        /// <summary>
        /// When the command is not obtained, returns an already completed task instead of calling
        /// execute.
        /// </summary>
        public static Task Execute<TCommand>(this ICommandFactory commandFactory, Func<TCommand, Task> execute, CancellationToken cancellationToken)
        {
            var command = commandFactory.Get<TCommand>(cancellationToken);
            if (command.IsCompleted)
                return execute(command.Result);
            return global::Core.Utils.TaskUtils.CompletedTask;
        }       
        
        /// <summary>
        /// Wraps the awaited command result; when the command is not obtained, the empty
        /// OperationResult is returned without calling execute.
        /// </summary>
        public static async Task<OperationResult<TResult>> Execute<TCommand, TResult>(this ICommandFactory commandFactory, Func<TCommand, Task<TResult>> execute, CancellationToken cancellationToken)
        {
            var command = commandFactory.Get<TCommand>(cancellationToken);
            if (command.IsCompleted)
                return new OperationResult<TResult>(await execute(command.Result));
            return new OperationResult<TResult>();
        }
    }
}
