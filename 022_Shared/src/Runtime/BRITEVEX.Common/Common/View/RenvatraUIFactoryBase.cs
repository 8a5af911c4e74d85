/*
 * Runs UIFactoryBase creation calls on the game's loading-thread task scheduler and offers them as
 * blocking, asynchronous and try-style variants. Every path goes through RunAsync, which starts
 * the base call on that scheduler, skips it if the token is already cancelled, and turns an
 * ObjectDisposedException into a default result. The async variants then dispose a disposable
 * result that finished after cancellation. The blocking variants wait on the task, and the try
 * variants map ContentException to a false flag. WithScope sets the base Scope and returns the
 * same instance for chaining.
 */
using System.Threading.Tasks;
using ContentSystem;
using ContentSystem.Scenes;
using System;
using Evtero;
using System.Threading;
using System.Collections.Generic;
using Autofac;

namespace SYDENOR.Common.View
{
    public class RenvatraUIFactoryBase : UIFactoryBase, IRenvatraUIFactoryBase
    {
        private readonly Game _game;

        public RenvatraUIFactoryBase(
            IUiControlSceneMetadataResolver uiControlScenePathResolver,
            IUIFactoryImplementor uiFactoryImplementor,
            Game game) : base(uiFactoryImplementor, uiControlScenePathResolver)
        {
            _game = game;
        }

        /// <summary>
        /// Mutates this instance rather than returning a copy, so the scope applies to every later
        /// call on the factory.
        /// </summary>
        public IRenvatraUIFactoryBase WithScope(ILifetimeScope scope)
        {
            Scope = scope;
            return this;
        }

        /// <summary>
        /// Blocks the caller until the loading-thread task finishes and ignores cancellation
        /// entirely.
        /// </summary>
        [Obsolete("Method is deprecated. Please use CreateAsync instead")]
        public T Create<T>(string path, SceneVersion version, bool initialize = false) where T : IDisposableOwner =>
            RunAndWaitTask(() => base.Create<T>(path, version, initialize));

        public Task<T> CreateAsync<T>(string path, SceneVersion version, bool initialize = false, CancellationToken token = default) where T : IDisposableOwner =>
            RunAsyncWithTokenValidation(() => base.Create<T>(path, version, initialize), token);

        [Obsolete("Method is deprecated. Please use CreateAndInitializeAsync instead")]
        public T CreateAndInitialize<T>() where T : IDisposableOwner =>
            RunAndWaitTask(() => base.CreateAndInitialize<T>());

        public Task<T> CreateAndInitializeAsync<T>(CancellationToken token = default) where T : IDisposableOwner =>
            RunAsyncWithTokenValidation(() => base.CreateAndInitialize<T>(), token);

        /// <summary>
        /// Same work as CreateAndInitializeAsync with the same token; nothing here defers it
        /// further.
        /// </summary>
        public Task<T> CreateAndInitializeAsyncLazy<T>(CancellationToken token = default) where T : IDisposableOwner =>
            CreateAndInitializeAsync<T>(token);

        [Obsolete("Method is deprecated. Please use CreateAndInitializeAsync instead")]
        public T CreateAndInitialize<T>(string path, SceneVersion version = SceneVersion.V03) where T : IDisposableOwner
        {
            return RunAndWaitTask(() => base.CreateAndInitialize<T>(path, version));
        }

        public Task<T> CreateAndInitializeAsync<T>(string path, SceneVersion version = SceneVersion.V03, CancellationToken token = default) where T : IDisposableOwner =>
            RunAsyncWithTokenValidation(() => base.CreateAndInitialize<T>(path, version), token);

        /// <summary>
        /// Only forwards to the path-based CreateAndInitializeAsync.
        /// </summary>
        public Task<T> CreateByPathAsyncLazy<T>(string path, SceneVersion version = SceneVersion.V03, CancellationToken token = default) where T : IDisposableOwner =>
                CreateAndInitializeAsync<T>(path, version, token);

        /// <summary>
        /// Goes through the blocking Create with initialize set to true. GetAwaiter().GetResult()
        /// rethrows the task's original exception, so a ContentException reaches TryRun unwrapped.
        /// </summary>
        [Obsolete("Method is deprecated. Please use TryCreateAndInitializeWithPathAsync instead")]
        public bool TryCreateAndInitializeWithPath<T>(string path, out T obj, SceneVersion version = SceneVersion.V03) where T : IDisposableOwner =>
            TryRun(() => Create<T>(path, version, true), out obj);

        /// <summary>
        /// CreateAsync is already started when TryRunAsync awaits it. A cancelled token can still
        /// give true with a default value, because cancellation produces default rather than a
        /// fault.
        /// </summary>
        public Task<KeyValuePair<bool, T>> TryCreateAndInitializeWithPathAsync<T>(string path, SceneVersion version = SceneVersion.V03, CancellationToken token = default) where T : IDisposableOwner =>
            TryRunAsync(CreateAsync<T>(path, version, true, token));

        [Obsolete("Method is deprecated. Please use TryCreateAndInitializeAsync instead")]
        public bool TryCreateAndInitialize<T>(out T obj, object tag = null) where T : IDisposableOwner =>
            TryRun(() => CreateAndInitialize<T>(tag), out obj);

        /// <summary>
        /// No token is passed, so this call cannot be cancelled.
        /// </summary>
        public Task<KeyValuePair<bool, T>> TryCreateAndInitializeAsync<T>(object tag = null) where T : IDisposableOwner =>
            TryRunAsync(CreateAndInitializeAsync<T>(tag));

        [Obsolete("Method is deprecated. Please use CreateAndInitializeAsync instead")]
        public T CreateAndInitialize<T>(object tag) where T : IDisposableOwner =>
            RunAndWaitTask(() => base.CreateAndInitialize<T>(tag));

        public Task<T> CreateAndInitializeAsync<T>(object tag, CancellationToken token = default) where T : IDisposableOwner =>
            RunAsyncWithTokenValidation(() => base.CreateAndInitialize<T>(tag), token);

        /// <summary>
        /// StartNew gets CancellationToken.None, so the task itself is never cancelled. The token
        /// is checked once on the loading thread just before the function runs, and default is
        /// returned if cancellation was already requested. DenyChildAttach stops tasks started
        /// inside the function from attaching to this one.
        /// </summary>
        protected Task<T> RunAsync<T>(Func<T> function, CancellationToken token)
        {
            return Task.Factory.StartNew(
                () => !token.IsCancellationRequested ? TryRun(function) : default,
                CancellationToken.None,
                TaskCreationOptions.DenyChildAttach,
                _game.Platform.LoadingThreadEnvironment.TaskScheduler);
        }

        /// <summary>
        /// Creation that is already running cannot be stopped, so the finished result is checked
        /// afterwards.
        /// </summary>
        protected async Task<T> RunAsyncWithTokenValidation<T>(Func<T> function, CancellationToken token)
        {
            var result = await RunAsync(function, token);
            //we try to check if the result lost somewhere
            //because of the game execute some operations on main thread
            //possibly we still hasn't proper method to handle it additionally
            if (token.IsCancellationRequested && result != null)
            {
                // Only IDisposable results are discarded. A non-disposable result is returned even
                // though the token was cancelled.
                if (result is IDisposable disposable)
                {
                    disposable.Dispose();
                    result = default;
                }
            }

            return result;
        }

        /// <summary>
        /// Turns ObjectDisposedException into default(T), so callers of these paths get null for
        /// reference types instead of a faulted task. Other exceptions still propagate.
        /// </summary>
        private T TryRun<T>(Func<T> function)
        {
            try
            {
                return function();
            }
            catch (ObjectDisposedException)
            {
                //we do not need to log exception because it is totally acceptable
                //logging is done in above layers
                return default;
            }
        }

        /// <summary>
        /// Passes CancellationToken.None, so the function always runs.
        /// </summary>
        private T RunAndWaitTask<T>(Func<T> function)
        {
            return RunAsync(function, CancellationToken.None).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Only ContentException maps to false. Any other fault propagates to the awaiting caller.
        /// </summary>
        private async Task<KeyValuePair<bool, T>> TryRunAsync<T>(Task<T> task)
        {
            try
            {
                var result = await task;
                return new KeyValuePair<bool, T>(true, result);
            }
            catch (ContentException exception)
            {
                return new KeyValuePair<bool, T>(false, default);
            }
        }

        /// <summary>
        /// The AggregateException branch treats a ContentException as a failed creation only when
        /// it is the first inner exception. Every other aggregate is rethrown unchanged.
        /// </summary>
        private bool TryRun<T>(Func<T> function, out T obj)
        {
            try
            {
                obj = function();
                return true;
            }
            catch (ContentException exception)
            {
                obj = default;
                return false;
            }
            catch (AggregateException exception)
            {
                if(exception.InnerException is ContentException)
                {
                    obj = default;
                    return false;
                }
                throw;
            }
        }
    }
}
