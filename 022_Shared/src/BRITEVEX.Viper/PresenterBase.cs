/*
 * Base for presenters that each live in their own Autofac child scope and form a tree. Create
 * resolves the presenter, attaches the scope and scheduler, then runs OnInitialize; AddChild does
 * the same under the parent's scope. A presenter ends only once: by Complete, which gives a
 * result, by a failure in OnInitialize, which gives an exception, or by Dispose, which cancels.
 * Each of these paths cancels DisposeToken, disposes the children newest first, calls OnDispose
 * and disposes the scope.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using Autofac.Core;

namespace BRITEVEX.Viper
{
    public abstract class PresenterBase : IDisposable
    {
        private readonly CancellationTokenSource _disposeTokenSource = new CancellationTokenSource();
        private readonly TaskCompletionSource<object> _completion = new TaskCompletionSource<object>();
        private readonly List<PresenterBase> _children = new List<PresenterBase>();
        private ILifetimeScope _scope;
        /// <summary>
        /// Set at the start of Release, so any later Complete, Fail or Dispose call is ignored,
        /// including calls made from OnDispose.
        /// </summary>
        private bool _released;

        protected CancellationToken DisposeToken => _disposeTokenSource.Token;

        protected TaskScheduler Scheduler { get; private set; }

        protected bool Completed { get; private set; }

        internal Task<object> Completion => _completion.Task;

        public Task Observe() => _completion.Task;

        protected abstract Task OnInitialize();

        protected abstract void OnDispose();

        protected void Complete() => Finish(null);

        /// <summary>
        /// Needs _scope, which Create sets only after the constructor has run, so children can be
        /// added from OnInitialize onward.
        /// </summary>
        protected T AddChild<T>(Action<ContainerBuilder> configuration = null) where T : PresenterBase =>
            Track(Create<T>(_scope, Scheduler, configuration));

        protected T AddChild<T, TParam>(TParam parameter, Action<ContainerBuilder> configuration = null) where T : PresenterBase =>
            Track(Create<T>(_scope, Scheduler, configuration, TypedParameter.From(parameter)));

        public void Dispose()
        {
            if (_released)
                return;

            Release();
            // Runs after Release, so observers see the cancellation only once the children and the
            // scope are gone.
            _completion.TrySetCanceled();
        }

        internal void Finish(object result)
        {
            if (_released)
                return;

            Completed = true;
            Release();
            _completion.TrySetResult(result);
        }

        internal static T Create<T>(ILifetimeScope parentScope, TaskScheduler scheduler,
            Action<ContainerBuilder> configuration, params Parameter[] parameters) where T : PresenterBase
        {
            var scope = parentScope.BeginLifetimeScope(builder =>
            {
                // T is registered only when the parent lacks it; the configuration runs afterward
                // and can add or override services for this scope alone.
                if (!parentScope.IsRegistered<T>())
                    builder.RegisterType<T>();
                configuration?.Invoke(builder);
            });

            T presenter;
            try
            {
                presenter = scope.Resolve<T>(parameters);
            }
            catch
            {
                // A failed resolve must not leak the new scope.
                scope.Dispose();
                throw;
            }

            presenter._scope = scope;
            presenter.Scheduler = scheduler;
            presenter.Initialize();
            return presenter;
        }

        private void Initialize()
        {
            Task initialized;
            try
            {
                initialized = OnInitialize();
            }
            catch (Exception e)
            {
                Fail(e);
                return;
            }

            // A faulted task reaches Fail on Scheduler, or on the default scheduler if none was
            // given; a null task or a cancelled task changes nothing.
            initialized?.ContinueWith(t => Fail(t.Exception.GetBaseException()), CancellationToken.None,
                TaskContinuationOptions.OnlyOnFaulted, Scheduler ?? TaskScheduler.Default);
        }

        private void Fail(Exception exception)
        {
            if (_released)
                return;

            Completed = true;
            Release();
            _completion.TrySetException(exception);
        }

        private T Track<T>(T child) where T : PresenterBase
        {
            _children.Add(child);
            return child;
        }

        private void Release()
        {
            _released = true;
            _disposeTokenSource.Cancel();

            // Reverse order disposes the newest child first; children that already finished stay
            // in the list, but their Dispose returns early.
            for (var i = _children.Count - 1; i >= 0; i--)
                _children[i].Dispose();
            _children.Clear();

            OnDispose();
            _scope?.Dispose();
        }
    }
}
