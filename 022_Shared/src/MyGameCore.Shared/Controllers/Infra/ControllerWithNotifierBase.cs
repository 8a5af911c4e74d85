/*
 * Brackets the controller's lifecycle steps with a LifecycleNotifier so that others can read its
 * state and await its start and stop tasks. Initialization creates the notifier before calling
 * OnInitializeEx. Start and stop each mark the entering state, await the subclass's async work,
 * and then mark the finished state.
 */
using System.Threading.Tasks;

namespace SYDENOR.Common.Controllers.Infra
{
    public abstract class ControllerWithNotifierBase : ControllerBase, ILifecycleStateAware
    {
        private LifecycleNotifier _lifecycleNotifier;

        protected sealed override void OnInitialize()
        {
            _lifecycleNotifier = new LifecycleNotifier();
            OnInitializeEx();
        }

        protected abstract void OnInitializeEx();

        protected sealed override async void OnStart()
        {
            _lifecycleNotifier.Starting();
            await OnStartAsync();
            _lifecycleNotifier.Started();
        }

        protected abstract Task OnStartAsync();

        protected sealed override async void OnStop()
        {
            _lifecycleNotifier.Stopping();
            await OnStopAsync();
            _lifecycleNotifier.Stopped();
        }

        protected abstract Task OnStopAsync();

        protected sealed override async void OnDispose()
        {
            // If disposal arrives while OnStopAsync is still running, this waits for the stop to
            // finish. That way OnDisposeEx never runs alongside the stop work, and the notifier is
            // disposed last.
            if (LifecycleState == LifecycleState.Stopping)
                await _lifecycleNotifier.LifecycleStopped;

            OnDisposeEx();

            _lifecycleNotifier.Dispose();
        }

        protected abstract void OnDisposeEx();

        public Task LifecycleStarted => _lifecycleNotifier.LifecycleStarted;
        public Task LifecycleStopped => _lifecycleNotifier.LifecycleStopped;
        public LifecycleState LifecycleState => _lifecycleNotifier.LifecycleState;
    }
}
