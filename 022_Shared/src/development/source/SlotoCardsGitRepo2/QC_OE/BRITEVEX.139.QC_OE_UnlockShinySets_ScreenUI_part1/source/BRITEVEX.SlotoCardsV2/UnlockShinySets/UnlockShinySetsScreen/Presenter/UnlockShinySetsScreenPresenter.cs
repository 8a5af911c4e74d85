/*
 * Creates the unlock popup, attaches components to it and shows it modally in the injected view
 * context, then runs the open animation and, after a short delay, the unlocked-sets presentation.
 * Completion comes from two paths: the end of the modal showing, and the close animation started
 * by either button. Components are attached before the sets are fetched and initialized. OnDispose
 * unsubscribes, detaches and deinitializes the components, then disposes the popup.
 */
namespace BRITEVEX.SlotoCardsV2.UnlockShinySets.UnlockShinySetsScreen.Presenter
{
    using System;
    using System.Threading.Tasks;
    using Api.Model;
    using BRITEVEX.SlotoCardsV2.Common.Model.Config;
    using Component.ScreenAnimation;
    using Component.UnlockedSets;
    using Interactor;
    using Evtero;
    using Evtero.Scene.V3;
    using SYDENOR.Common;
    using SYDENOR.Common.Time;
    using SYDENOR.Common.UI;
    using SYDENOR.Common.UI.ViewContext;
    using SYDENOR.Common.View;
    using View;
    using Viper;
    using XLog;

    internal class UnlockShinySetsScreenPresenter : PresenterBase
    {
        /// <summary>
        /// Pause passed to IDelayWrapper.Delay between starting the open animation and starting the
        /// sets presentation.
        /// </summary>
        private const int ShowUnlockedSetsDelay = 25;

        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(UnlockShinySetsScreenPresenter));

        private readonly IUnlockShinySetsScreenAnimation _screenAnimation;

        private readonly IUnlockShinySetsScreenInteractor _interactor;

        private readonly Parameters _parameters;

        private readonly IDelayWrapper _delayWrapper;

        private readonly IUIFactory _uiFactory;

        private readonly IViewContext _viewContext;

        private readonly IUnlockShinySetsUnlockedSets _unlockedSets;

        private IUnlockShinySetsScreenPopup _unlockSetsPopup;

        public UnlockShinySetsScreenPresenter(
            Parameters parameters, 
            IUIFactory uiFactory, 
            IViewContext viewContext, 
            IUnlockShinySetsScreenInteractor interactor, 
            IUnlockShinySetsScreenAnimation screenAnimation, 
            IUnlockShinySetsUnlockedSets unlockedSets, 
            IDelayWrapper delayWrapper)
        {
            _parameters = parameters;
            _uiFactory = uiFactory;
            _viewContext = viewContext;
            _interactor = interactor;
            _screenAnimation = screenAnimation;
            _unlockedSets = unlockedSets;
            _delayWrapper = delayWrapper;
        }

        protected override Task OnInitialize()
        {
            // The router builds these parameters when it adds this child. Without them there is no
            // show mode, so the presenter completes at once.
            if (_parameters == null)
            {
                Log.Error("Parametres can not be null");
                Complete();
                return Task.FromResult(Unit.Nothing);
            }

            // Any failure while building or showing the popup completes the presenter instead of
            // leaving it waiting.
            Observable.FromAsync(ShowUnlockedSetsPopup).Catch(ex => Complete(), Unit.Nothing, DisposeToken);

            return Task.FromResult(Unit.Nothing);
        }

        protected override void OnDispose()
        {
            Unsubscribe();

            _screenAnimation.DetachFromView();
            _unlockedSets.Deinitialize();
            _unlockedSets.DetachFromView();
            _unlockSetsPopup.Dispose();
            _unlockSetsPopup = null;
        }

        private async Task<Unit> ShowUnlockedSetsPopup()
        {
            await CreatePopup();

            _screenAnimation.AttachToView(_unlockSetsPopup);
            _unlockedSets.AttachToView(_unlockSetsPopup);

            Subscribe();

            InitializeComponents();

            // Not awaited: the modal stays open while the rest of this method runs. When the
            // showing ends or fails, the presenter completes.
            ShowPopup().Catch(ex => { }, Unit.Nothing, DisposeToken)
                       .Then(x => Complete(), DisposeToken);

            _screenAnimation.ShowOpenAnimation();
            // The sets presentation starts only after the delay, and the continuation is tied to
            // DisposeToken.
            await _delayWrapper.Delay(ShowUnlockedSetsDelay).Then(() => _unlockedSets.ShowUnlockedSets(), DisposeToken);

            return Unit.Nothing;
        }

        private async Task<Unit> CreatePopup()
        {
            _unlockSetsPopup = await _uiFactory.CreateAsync<UnlockShinySetsScreenPopup, SceneResourceAttribute>(
                                                   true, 
                                                   null, 
                                                   DisposeToken);
            return Unit.Nothing;
        }

        private void InitializeComponents()
        {
            // Fetching empties the shared storage, so this must run once per showing; a second
            // fetch would return no sets.
            SetConfig[] unlockedSets = _interactor.FetchUnlockedShinySets();
            _screenAnimation.Initialize(_parameters.ShowMode);
            _unlockedSets.Initialize(unlockedSets);
        }

        private async Task<Unit> ShowPopup()
        {
            await _viewContext.ShowModal(_unlockSetsPopup, DisposeToken, ShowingBehaviors<AbstractNode>.NullShowingBehavior());
            return Unit.Nothing;
        }

        private void OnClose()
        {
            // Unsubscribing first means a second click during the close animation does not start
            // another close.
            Unsubscribe();

            Observable.FromAsync(_screenAnimation.ShowCloseAnimation).Catch(ex => { }, Unit.Nothing, DisposeToken)
                            .Then(x => Complete(), DisposeToken);
        }

        private void Subscribe()
        {
            _unlockSetsPopup.ThatsLitClicked += OnClose;
            _unlockSetsPopup.CloseClicked += OnClose;
        }

        private void Unsubscribe()
        {
            _unlockSetsPopup.ThatsLitClicked -= OnClose;
            _unlockSetsPopup.CloseClicked -= OnClose;
        }

        /// <summary>
        /// Carries the show mode chosen by the caller; the router builds it from its own show
        /// parameters.
        /// </summary>
        public class Parameters
        {
            public Parameters(UnlockShinySetsShowMode showMode)
            {
                ShowMode = showMode;
            }

            public UnlockShinySetsShowMode ShowMode { get; }
        }
    }
}
