/*
 * Runs a child controller to completion under a parent controller and returns its result. Each run
 * opens its own lifetime scope, builds the controller through the controller factory, attaches it
 * to the parent, awaits its Result, then detaches it and disposes the scope. Cancellation can come
 * from the caller's token or from the parent's StopToken. The Run overloads log it and return
 * default; RunUnsafe lets it reach the caller.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using SYDENOR.Common.Controllers;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.AutofacExtensions.Factories;
using XLog;

namespace BRITEVEX.AutofacExtensions.Controllers
{
    public class ContextlessControllerRunner : IContextlessControllerRunner
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(ContextlessControllerRunner));

        private readonly IControllerFactory _controllerFactory;
        private readonly IScopeFactory _scopeFactory;

        public ContextlessControllerRunner(IControllerFactory controllerFactory, IScopeFactory scopeFactory)
        {
            _controllerFactory = controllerFactory;
            _scopeFactory = scopeFactory;
        }
        
        /// <summary>
        /// The OperationCanceledException is logged here and the caller receives default(TResult),
        /// for example null for a reference result or 0 for an int.
        /// </summary>
        public async Task<TResult> Run<T, TResult>(IControllerBase parentController, Action<T> prepareAction = null, Action addAction = null, CancellationToken token = default)
            where T : ControllerWithResultBase<TResult>
        {
            try
            {
                return await RunInternal<T, TResult>(parentController, scope => _controllerFactory.CreateEx<T>(), prepareAction, addAction, token);
            }
            catch (OperationCanceledException e)
            {
                Log.Info(typeof(T).Name + " controller running was interrupted, stack trace = " + e.StackTrace);
            }
            return default;
        }

        /// <summary>
        /// Same as the parameterless Run, but controllerParam is handed to the factory, which
        /// matches it to a constructor parameter of type TParam.
        /// </summary>
        public async Task<TResult> Run<T, TParam, TResult>(IControllerBase parentController, TParam controllerParam, Action<T> prepareAction = null, Action addAction = null, CancellationToken token = default)
            where T : ControllerWithResultBase<TResult>
        {
            try
            {
                return await RunInternal<T, TResult>(parentController, scope => _controllerFactory.CreateEx<T, TParam>(controllerParam), prepareAction, addAction, token);
            }
            catch (OperationCanceledException e)
            {
                Log.Info(typeof(T).Name + " controller running was interrupted, stack trace = " + e.StackTrace);
            }
            return default;
        }

        /// <summary>
        /// Unlike Run, this builds the controller in the run's own scope and does not catch
        /// OperationCanceledException, so cancellation faults the returned task.
        /// </summary>
        public Task<TResult> RunUnsafe<T, TResult>(IControllerBase parentController, Action<T> prepareAction = null, Action addAction = null, CancellationToken token = default)
            where T : ControllerWithResultBase<TResult>
        {
            return RunInternal<T, TResult>(parentController, scope => _controllerFactory.CreateEx<T>(scope), prepareAction, addAction, token);
        }
        
        public Task<TResult> RunUnsafe<T, TParam, TResult>(IControllerBase parentController, TParam controllerParam, Action<T> prepareAction = null, Action addAction = null, CancellationToken token = default)
            where T : ControllerWithResultBase<TResult>
        {
            return RunInternal<T, TResult>(parentController, scope => _controllerFactory.CreateEx<T, TParam>(controllerParam, scope), prepareAction, addAction, token);
        }

        private async Task<TResult> RunInternal<T, TResult>(IControllerBase parentController, Func<ILifetimeScope, ControllerBuilder<T>> createBuilderAction, Action<T> prepareAction = null, Action addAction = null, CancellationToken token = default)
            where T : ControllerWithResultBase<TResult>
        {
            // The scope is tagged with the controller type name and disposed once the result is
            // returned or the run throws.
            using (var scope = _scopeFactory.StartScope(typeof(T).Name))
            {
                // Either the caller's token or the parent's StopToken cancels the run.
                var cts = CancellationTokenSource.CreateLinkedTokenSource(token, parentController.StopToken);
                var linkedToken = cts.Token;
                
                var builder = createBuilderAction(scope);
                if (prepareAction != null)
                    builder.Set(prepareAction);
                
                var controller = builder.Build();
                parentController.AddController(controller);

                // Runs after the controller has been built with prepareAction applied and attached
                // to the parent.
                addAction?.Invoke();

                // Detaches the controller only while the parent still holds it, so the
                // cancellation callback and the finally block can both call this without a second
                // removal.
                void CancelToken()
                {
                    if (ReferenceEquals(controller.Parent, parentController))
                        parentController.RemoveController(controller);
                }

                try
                {
                    using (linkedToken.Register(CancelToken))
                    {
                        var result = await controller.Result;
                        // A result that arrives after cancellation is discarded as
                        // OperationCanceledException.
                        linkedToken.ThrowIfCancellationRequested();
                        
                        return result;
                    }
                }
                finally
                {
                    // Detaches the controller on success, failure or cancellation, before the
                    // scope is disposed.
                    CancelToken();
                }
            }
        }
    }
}
