/*
 * Drives one showing of the unlock screen: it checks that there is data, resolves and locks a view
 * context, runs a loading child presenter, then the screen child presenter, and finally completes
 * itself. The locked context is kept in a field and handed to each child through
 * ScopeConfiguration, so the lock must be taken before any child is added. Each early exit calls
 * Complete. ReleaseViewContext runs at the end of the chain and on dispose, and nulls the field so
 * the lock is disposed at most once.
 */
namespace BRITEVEX.SlotoCardsV2.UnlockShinySets.Play
{
    using System.Threading.Tasks;
    using Api.Parameters;
    using Autofac;
    using Interactor;
    using Loading.Presenter;
    using Evtero;
    using SYDENOR.Common;
    using SYDENOR.Common.UI;
    using UnlockShinySetsScreen.Presenter;
    using Viper;
    using XLog;
    using IViewContext = SYDENOR.Common.UI.IViewContext;
    using IViewContextProvider = SYDENOR.Common.UI.ViewContext.IViewContextProvider;

    public class UnlockShinySetsPlayRouter : PresenterBase
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(UnlockShinySetsPlayRouter));

        private readonly UnlockShinySetsShowParameters _parameters;

        private readonly IViewContextProvider _viewContextProvider;

        /// <summary>
        /// Resolved from the provider by id and used only to take the lock.
        /// </summary>
        private IViewContext _viewContext;

        /// <summary>
        /// Lock handle; it is non-null only between a successful Lock and ReleaseViewContext.
        /// </summary>
        private IViewContext _lockedViewContext;

        private readonly IUnlockShinySetsPlayInteractor _interactor;

        public UnlockShinySetsPlayRouter(UnlockShinySetsShowParameters parameters,
            IViewContextProvider viewContextProvider,
            IUnlockShinySetsPlayInteractor interactor)
        {
            _parameters = parameters;
            _viewContextProvider = viewContextProvider;
            _interactor = interactor;
        }

        protected override Task OnInitialize()
        {
            if (!_interactor.HasUnlockedShinySets())
            {
                Log.Warn("Nothing to show. Has not any UnlockShinySets.");
                Complete();
                return Task.FromResult(Unit.Nothing);
            }

            _viewContext = LoadViewContext(_parameters.ViewContextId);

            if (_viewContext == null)
            {
                Complete();
                return Task.FromResult(Unit.Nothing);
            }

            // Each step starts after the previous one finishes. The empty Catch turns a failure in
            // any earlier step into Unit.Nothing so Complete still runs, and Finally releases the
            // lock.
            Observable.FromAsync(LockViewContext)
                .Then(x => Loading(), DisposeToken)
                .Then(ShowUnlockShinySetsScreen, DisposeToken)
                .Catch(ex => { }, Unit.Nothing, DisposeToken)
                .Then(Complete, DisposeToken)
                .Finally(ReleaseViewContext);

            return Task.FromResult(Unit.Nothing);
        }

        protected override void OnDispose()
        {
            ReleaseViewContext();
        }

        private Task<bool> Loading()
        {
            return this.AddChild<UnlockShinySetsLoadingPresenter>(ScopeConfiguration).ObserveWithResult();
        }

        /// <summary>
        /// isLoaded is the loading presenter's result. When it is false the screen is skipped and
        /// the chain moves straight on to Complete.
        /// </summary>
        private async Task<Unit> ShowUnlockShinySetsScreen(bool isLoaded)
        {
            if (!isLoaded)
            {
                Log.Warn("UnlockShinySets were not loaded.");
                return Unit.Nothing;
            }

            var parameters = new UnlockShinySetsScreenPresenter.Parameters(_parameters.Mode);

            await this.AddChild<UnlockShinySetsScreenPresenter, UnlockShinySetsScreenPresenter.Parameters>(
                          parameters,
                          ScopeConfiguration)
                      .Observe();

            return Unit.Nothing;
        }

        private IViewContext LoadViewContext(string viewContextId)
        {
            // The TryGet result is ignored; a missing id shows up as a null out value.
            _viewContextProvider.TryGet(viewContextId, out IViewContext viewContext);

            if (viewContext == null)
            {
                Log.Error("Missing ViewContext!");
                return null;
            }

            if (!viewContext.IsAlive)
            {
                Log.Error("ViewContext is dead!");
                return null;
            }

            return viewContext;
        }

        private async Task<Unit> LockViewContext()
        {
            // The context can die between LoadViewContext and this lock, and in that case no lock
            // is taken.
            if (!_viewContext.IsAlive)
            {
                Complete();
                return Unit.Nothing;
            }

            _lockedViewContext = await _viewContext.Lock(DisposeToken);
            return Unit.Nothing;
        }

        private void ReleaseViewContext()
        {
            _lockedViewContext?.Dispose();
            _lockedViewContext = null;
        }

        private void ScopeConfiguration(ContainerBuilder builder)
        {
            // ExternallyOwned keeps the child scopes from disposing the lock, so
            // ReleaseViewContext is the only place it is disposed.
            builder.RegisterInstance(_lockedViewContext).As<IViewContext>().ExternallyOwned();
        }
    }
}
