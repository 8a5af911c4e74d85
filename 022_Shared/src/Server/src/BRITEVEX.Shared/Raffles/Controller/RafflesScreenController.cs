/*
 * Runs the main raffles screen and completes with a RafflesScreenResult. On start it loads assets,
 * refreshes raffles and draw results, checks the feature flag, builds the view, wires events and
 * fires a first trigger into a state machine. On each transition, the old MainScreenState behavior
 * exits, the view animates, and the behavior for the new state enters. Model changes push the new
 * model into every behavior and pick a trigger. When the popup closes, handlers are removed and
 * the view is disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evtero.Scene.V3;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ViewContext;
using SYDENOR.Common.Utils;
using SYDENOR.Common.View;
using BRITEVEX.Contracts.Segments;
using BRITEVEX.Shared.Raffles.Model;
using BRITEVEX.Shared.Raffles.Service;
using BRITEVEX.Shared.Raffles.UI;
using BRITEVEX.Shared.Raffles.UI.MainScreenStates;
using XLog;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.TextResources;
using BRITEVEX.CommonViews.Contracts.Parameters;
using BRITEVEX.Shared.ContactSupport;
using GameFeature = BRITEVEX.Shared.API.Model.Lobby.GameFeature;

namespace BRITEVEX.Shared.Raffles.Controller
{
    public class RafflesScreenController : SYDENOR.Common.Controllers.Infra.UIControllerWithResultBase<RafflesScreenResult>
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("RafflesScreenController", null);

        /// <summary>
        /// Fired first when no draw result waits to be collected; it defaults to ShowCurrentRaffle
        /// and is read in OnStart when the first trigger is chosen.
        /// </summary>
        public RafflesScreenStateMachine.Trigger StartTrigger { get; set; }

        /// <summary>
        /// One behavior instance per state, reused on every entry; after a transition,
        /// _currentState is null for a state without an entry.
        /// </summary>
        private readonly IDictionary<RafflesScreenStateMachine.State, MainScreenState> _stateBehaviors =
            new Dictionary<RafflesScreenStateMachine.State, MainScreenState>
            {
                {RafflesScreenStateMachine.State.CurrentRaffle, new CurrentRaffleState()},
                {RafflesScreenStateMachine.State.TicketsView, new TicketsState()},
                {RafflesScreenStateMachine.State.DrawResult, new DrawResultState()},
                {RafflesScreenStateMachine.State.NoRaffle, new NoActiveRaffleState()},
                {RafflesScreenStateMachine.State.TicketTypeSelection, new TicketTypeSelectState()},
                {RafflesScreenStateMachine.State.ChooseResultType, new ChooseResultTypeState()}
            };

        private readonly IRafflesService _rafflesService;
        private readonly IOverlayFactory _overlayFactory;
        private readonly IRemoteAssetsHandler _assetsHandler;
        private readonly ICommandFactory _commandFactory;
        private readonly GameSession _gameSession;
        private readonly RafflesScreenStateMachine _stateMachine;

        /// <summary>
        /// Set once the view exists in OnStart and cleared after the popup closes; OnDispose
        /// disposes it if it is still set.
        /// </summary>
        private RafflesMainScreenView _screenView;
        private MainScreenState _currentState;

        public RafflesScreenController(SYDENOR.Common.View.UIFactory uiFactory,
            IOverlayFactory overlayFactory,
            IRemoteAssetsHandler assetsHandler,
            IRafflesService rafflesService,
            ICommandFactory commandFactory,
            GameSession gameSession,
            RafflesScreenStateMachine stateMachine) : base(uiFactory, overlayFactory)
        {
            _overlayFactory = overlayFactory;
            _assetsHandler = assetsHandler;
            _rafflesService = rafflesService;
            _gameSession = gameSession;
            _commandFactory = commandFactory;
            _stateMachine = stateMachine;
            StartTrigger = RafflesScreenStateMachine.Trigger.ShowCurrentRaffle;
        }

        protected override void OnInitialize()
        {
        }

        protected override async void OnStart()
        {
            var assetsLoaded =
                await _assetsHandler.RequestAndWait("raffles", StopToken, ViewContext, _overlayFactory);

            // Without assets the screen never opens, and the result tells the caller why.
            if (!assetsLoaded)
            {
                Complete(RafflesScreenResult.NoAssets);
                return;
            }

            // Both refreshes run together and finish before the view is built and the first state
            // is chosen from the refreshed model.
            await Task.WhenAll(
                _rafflesService.RefreshRaffles(),
                _rafflesService.RefreshDrawResults());

            // A disabled feature shows an error popup first and only then completes with
            // FeatureDisabled.
            if (!_gameSession.IsFeatureEnabled(GameFeature.Raffles))
            {
                await CreateErrorPopup();
                Complete(RafflesScreenResult.FeatureDisabled);
                return;
            }

            _screenView = UIFactory.CreateAndInitialize<RafflesMainScreenView>();

            // The controller may have stopped during the awaits above; in that case nothing is
            // wired.
            if (_screenView == null || IsControllerAlive == false)
            {
                Complete(RafflesScreenResult.Interupted);
                return;
            }

            // Handlers, including Transitioned, are attached before the first Fire so that the
            // opening transition reaches OnStateMachineTransitioned.
            SubscribeHandlers();

            // Behaviors receive the view and model before the state machine is configured and
            // fired.
            InitStates();

            // Any uncollected draw result overrides StartTrigger and opens the screen on
            // ShowDrawResult.
            _stateMachine.Fire(_rafflesService.RafflesModel.GetDrawResults().Any(r => !r.Collected)
                ? RafflesScreenStateMachine.Trigger.ShowDrawResult
                : StartTrigger);

            var result = await this.ShowPopup(_screenView, ViewContext, RafflesMainScreenView.ShowingBehavior,
                StopToken);

            // Handlers are removed while _screenView is still set, because UnSubscribeHandlers
            // reads its buttons.
            UnSubscribeHandlers();

            _screenView.Dispose();
            _screenView = null;

            // A popup result that is not completed maps to Interupted; otherwise the popup's own
            // result is passed on.
            Complete(result.IsCompleted ? result.Result : RafflesScreenResult.Interupted);
        }

        protected override void OnStop()
        {
            // Lets the active behavior clean up when the controller stops; nothing runs if no
            // state was entered.
            _currentState?.OnExit();
        }

        protected override void OnDispose()
        {
            // Covers paths where OnStart left the view set, such as the early return after the
            // view was created.
            _screenView?.Dispose();
        }

        private async Task CreateErrorPopup()
        {
            // Title, message and button text for the feature-unavailable error shown through the
            // contact-support command.
            var errorData = new PopupTextDescriptor("Error", AppResources.RafflesErrorFeatureNotAvailable, "Close");
            ErrorPopupSettings errorSettings = null;
            var viewBehavior = new GenericShowingBehavior<AbstractNode>
            {
                Flags = ShowingBehaviorOptions.ClearView | ShowingBehaviorOptions.CloseCurrent
            };
            await _commandFactory.Get<ContactSupportCommand>()
                .Execute(this, errorData, ViewContext, errorSettings, viewBehavior);
        }

        private void InitStates()
        {
            // Every behavior gets the same view and the current model, so switching states needs
            // no further setup.
            foreach (var behavior in _stateBehaviors.Values)
            {
                behavior.Init(_screenView);
                behavior.SetModel(_rafflesService.RafflesModel);
            }

            _stateMachine.Configure();
        }

        private void SubscribeHandlers()
        {
            // Each subscription here has a matching removal in UnSubscribeHandlers, and the two
            // lists must stay in step.
            _gameSession.ActiveFeatureSetChanged += OnActiveFeatureSetChanged;
            _rafflesService.OnRafflesModelChanged += HandleModelChange;
            _screenView.LearnMoreButton.Clicked += ShowTutorial;
            _screenView.DrawResultsButton.Clicked += ShowResultsAndCloseMenu;
            _screenView.MyTicketsButton.Clicked += OnTicketsButton;
            _screenView.LastDrawButton.Clicked += ShowDrawResult;
            _screenView.BackButton.Clicked += OnBackButton;
            _screenView.ResultsBackButton.Clicked += ExitState;
            _screenView.OnTicketTypeSelected += OnTicketTypeSelected;
            _screenView.FeelLuckyOkButton.Clicked += ExitState;
            _screenView.FeelingLuckyFullResult.Clicked += ShowResultsAndGoToMainScreen;
            _screenView.CollectFullResult.Clicked += ShowResultsAndGoToMainScreen;
            _screenView.CollectOkButton.Clicked += ExitState;
            _screenView.CollectButton.Clicked += CollectBonus;
            _screenView.OnDrawTypeSelected += DrawResultTypeSelected;
            _stateMachine.Transitioned += OnStateMachineTransitioned;
        }

        private void UnSubscribeHandlers()
        {
            _gameSession.ActiveFeatureSetChanged -= OnActiveFeatureSetChanged;
            _rafflesService.OnRafflesModelChanged -= HandleModelChange;
            _screenView.LearnMoreButton.Clicked -= ShowTutorial;
            _screenView.DrawResultsButton.Clicked -= ShowResultsAndCloseMenu;
            _screenView.MyTicketsButton.Clicked -= OnTicketsButton;
            _screenView.LastDrawButton.Clicked -= ShowDrawResult;
            _screenView.BackButton.Clicked -= OnBackButton;
            _screenView.ResultsBackButton.Clicked -= ExitState;
            _screenView.OnTicketTypeSelected -= OnTicketTypeSelected;
            _screenView.FeelLuckyOkButton.Clicked -= ExitState;
            _screenView.CollectOkButton.Clicked -= ExitState;
            _screenView.FeelingLuckyFullResult.Clicked -= ShowResultsAndGoToMainScreen;
            _screenView.CollectFullResult.Clicked -= ShowResultsAndGoToMainScreen;
            _screenView.CollectButton.Clicked -= CollectBonus;
            _screenView.OnDrawTypeSelected -= DrawResultTypeSelected;
            _stateMachine.Transitioned -= OnStateMachineTransitioned;
        }

        /// <summary>
        /// Opens the results command and, once it returns, resets the info buttons to their default
        /// state.
        /// </summary>
        private async void ShowResultsAndCloseMenu()
        {
            await ShowResults();
            _screenView.InfoBtnStates_Default();
        }

        /// <summary>
        /// Opens the results command and fires Exit once it returns, leaving the current state.
        /// </summary>
        private async void ShowResultsAndGoToMainScreen()
        {
            await ShowResults();
            ExitState();
        }

        private async Task ShowResults()
        {
           // Results get a child view context created with StopToken, and the same token is passed
           // to the command.
           await _commandFactory.Get<Command.ShowRafflesResultsCommand>()
                .Execute(ViewContext.CreateChild(StopToken), StopToken);
        }

        private void OnBackButton()
        {
            _stateMachine.Fire(RafflesScreenStateMachine.Trigger.Back);
        }

        private void OnTicketTypeSelected()
        {
            _stateMachine.Fire(RafflesScreenStateMachine.Trigger.TicketTypeSelected);
        }

        private void OnTicketsButton()
        {
            _stateMachine.Fire(RafflesScreenStateMachine.Trigger.ShowTickets);
        }

        private void ShowDrawResult()
        {
            _stateMachine.Fire(RafflesScreenStateMachine.Trigger.ShowDrawResult);
        }

        private void DrawResultTypeSelected()
        {
            _stateMachine.Fire(RafflesScreenStateMachine.Trigger.RaffleResultTypeSelected);
        }

        private void ExitState()
        {
            _stateMachine.Fire(RafflesScreenStateMachine.Trigger.Exit);
        }

        private async void ShowTutorial()
        {
            // Background sound is off while the tutorial popup is open and is switched back to the
            // loop after it closes.
            _screenView.BgSound_Off();
            await _commandFactory.Get<ShowRafflesTutorialPopupCommand>().Execute(this);
            _screenView.BgSound_BgLoop();
        }

        /// <summary>
        /// Pushes the new model into every behavior, then fires at most one trigger, in priority
        /// order: uncollected results, then an expired nearest draw, then a valid nearest raffle.
        /// An Invalid nearest type with a future draw time fires nothing.
        /// </summary>
        private void HandleModelChange(RafflesModel model)
        {
            foreach (var behavior in _stateBehaviors.Values)
            {
                behavior.SetModel(model);
            }

            if (model.GetDrawResults().Any(r => !r.Collected))
            {
                _stateMachine.Fire(RafflesScreenStateMachine.Trigger.ShowDrawResult);
            }
            else if (model.NearestDrawTime < DateTime.UtcNow)
            {
                // Reached when no result is uncollected and the nearest draw time is already
                // before UtcNow, even by one second.
                _stateMachine.Fire(RafflesScreenStateMachine.Trigger.RaffleExpired);
            }
            else if (model.NearestRaffleType != RaffleType.Invalid)
            {
                _stateMachine.Fire(RafflesScreenStateMachine.Trigger.ShowCurrentRaffle);
            }
        }

        private async void CollectBonus()
        {
            if (_screenView != null)
            {
                // The overlay stays up until collecting finishes and is removed when the using
                // block ends, whether or not the controller is still alive.
                using (_overlayFactory.Show(ViewContext))
                {
                    await _rafflesService.CollectRewards(_screenView.DrawResult);

                    // The controller may stop while rewards are collected, so Exit fires only if
                    // it is still alive.
                    if (IsControllerAlive)
                    {
                        _stateMachine.Fire(RafflesScreenStateMachine.Trigger.Exit);
                    }
                }
            }
        }

        /// <summary>
        /// The old behavior exits and the animation is awaited before the lookup, so the lookup
        /// uses the CurrentState in effect when the animation ends. On the first transition,
        /// _currentState is null, so the exit and animation are skipped.
        /// </summary>
        private async void OnStateMachineTransitioned()
        {
            Log.Info($"State machine transitioned. Current state: {_stateMachine.CurrentState}");

            if (_currentState != null)
            {
                _currentState.OnExit();
                await _screenView.AnimateStateTransition();
            }

            // When the state has no behavior, TryGetValue sets _currentState to null, so the next
            // transition skips OnExit and the animation.
            if (_stateBehaviors.TryGetValue(_stateMachine.CurrentState, out _currentState))
            {
                _currentState.Enter();
            }
        }

        private void OnActiveFeatureSetChanged()
        {
            // Checked on each feature-set change; turning Raffles off completes the screen with
            // FeatureDisabled, without the error popup used at start.
            if (!_gameSession.IsFeatureEnabled(GameFeature.Raffles))
            {
                Complete(RafflesScreenResult.FeatureDisabled);
            }
        }
    }
}
