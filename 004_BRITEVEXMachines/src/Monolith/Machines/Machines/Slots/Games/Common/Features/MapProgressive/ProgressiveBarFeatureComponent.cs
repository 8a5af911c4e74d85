/*
 * Runs a slot game's progress bar feature: it builds a progress model from the start-game and spin
 * responses, animates the bar and a lock overlay on named animation-player channels, and offers a
 * paid protect option once the fail personage appears. OnInitialize creates the scene nodes, then
 * the resource providers and action factories built on them, then the first dto. OnStart and
 * OnStop attach and detach the state-machine and slot-state handlers that switch the touch area
 * and payment button. Segmentation events lock or unlock the bar by total bet, and Run replays
 * progress after each spin. Finished progress publishes an open-map request, and a map selection
 * triggers a new StartGame call that rebuilds the dto.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using BonusGame.Api.Model.Dto;
using Core.Controllers.Infra.Events;
using Core.Utils;
using EventBus;
using BRITEVEX.AnimationBuilder.Contracts;
using BRITEVEX.AnimationBuilder.Contracts.ActionFactories;
using BRITEVEX.AnimationBuilder.Contracts.ResourceProvider;
using BRITEVEX.AnimationBuilder.Implementation.ActionFactories;
using BRITEVEX.AnimationBuilder.Implementation.ResourceProviders;
using BRITEVEX.AnimationPlayer.Contracts;
using BRITEVEX.AnimationPlayer.Types;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.CommonViews.Popups;
using BRITEVEX.EventBusExtensions.Events;
using BRITEVEX.EventBusExtensions.Params;
using BRITEVEX.Games.API.Games;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Segmentation;
using BRITEVEX.Machines.Slots.Games.Common.AnimationPlayer;
using BRITEVEX.Machines.Slots.Games.Common.FeatureManager;
using BRITEVEX.Machines.Slots.Games.Common.FeatureManager.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.FeatureManager.Type;
using BRITEVEX.Machines.Slots.Games.Common.Features.ProgressiveMeter;
using BRITEVEX.Machines.Utils;
using BRITEVEX.Payments.API;
using BRITEVEX.Payments.API.Contracts.Service;
using BRITEVEX.Payments.API.Model;
using SM.Segmentation.API;
using BRITEVEX.SlotEventDispatcher;
using BRITEVEX.TextResources;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Common;
using BRITEVEX.Machines.Networking.Model;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using Evtero.Actions.Interval;
using Evtero.Renderers;
using Evtero.Ext;
using Evtero.Events;
using Evtero.Components;
using Evtero.Fsm;
using PaymentPageTemplate.API;
using PaymentPageTemplate.API.Model;
using SYDENOR.Common.View;
using SYDENOR.Common.Utils;
using XLog;

#endregion

namespace BRITEVEX.Machines.Slots.Games.Common.Features.MapProgressive
{
    public class ProgressiveBarFeatureComponent : SlotComponentBase, IFeature
    {
        /// <summary>
        /// Channel that carries the move, fail, disable, lock and unlock actions; Run and
        /// CheckProgressiveSegmentation stop it when it is still playing or paused before queuing
        /// new actions.
        /// </summary>
        private const string ProgressiveMeterChannelKey = "ProgressiveMeterChannel";
        private const string InitChannelKey = "InitChannel";
        /// <summary>
        /// The same text is also checked as an event id in HandleEvent, but here it only names the
        /// channel that plays the init action built from the dto.
        /// </summary>
        private const string AddInitAnimationsChannelKey = "AddInitAnimationsEvent";

        private static readonly Logger Log = LogManager.Default.GetLogger("ProgressiveBarFeatureComponent");

        public FeatureIdentifier Identifier { get; private set; }
        
        public FeatureStatus Status { get; private set; }

        private IResourceProvider _resourceProvider;
        private IResourceProvider _lockResourceProvider;
        private IResourceProvider _soundsResourceProvider;

        /// <summary>
        /// Passed to the first lock or unlock action only, then cleared by
        /// CheckProgressiveSegmentation, so the first segmentation change can animate differently
        /// from later ones.
        /// </summary>
        private bool _firstStart = true;

        /// <summary>
        /// Together with _featureState this filters segmentation events; until the first event
        /// arrives both hold the enum's default value.
        /// </summary>
        private SegmentationTotalBetChangedState _previousFeatureState;
        private SegmentationTotalBetChangedState _featureState;

        private readonly List<IDisposable> _subscriptions;

        private readonly IPaymentFlow _paymentFlow;
        private readonly IFeatureProvider _featureProvider;
        private readonly IPaymentPageTemplateService _paymentPageTemplateService;
        private readonly IChannelControllable _animationPlayer;
        private readonly IReelEngine _reelEngine;
        private readonly IPositionOnReelsProvider _positionOnReelsProvider;
        private readonly IEventBusPublisher _eventBusPublisher;
        private readonly IEventBusSubscriber _eventBusSubscriber;
        private readonly IGameApi _gameApi;
        private readonly IExecutionStrategies _executionStrategies;
        private readonly MachinesExecutionStrategies _machinesExecutionStrategies;
        private readonly MachinesEventAggregator _machinesEventAggregator;
        private readonly BetCalculator _betCalculator;
        private readonly ITotalBetSegmentation _totalBetSegmentation;
        private readonly UIFactory _uiFactory;
        private readonly IOverlayFactory _overlayFactory;
        private readonly IGamesProvider _gamesProvider;

        private PaymentPageTemplateOptionModel _optionModel;
        private IProgressiveBarFeatureDataBuilder _dataBuilder;
        private ProgressiveBarFeatureDto _dto;

        private AbstractNode _progressbar;
        private WidgetNode _lockProgressbar;
        private ContainerNode _holder;
        private ContainerNode _lockHolder;
        private ControlNode _paymentPopup;
        private ButtonNode _paymentButton;
        private ButtonNode _paymentYesButton;
        private ButtonNode _paymentNoButton;
        private TextRendererNode _paymentTxt;
        /// <summary>
        /// Makes the fail-personage handling in UpdateProgressBar happen once per progress run;
        /// ReinitializeProgressBar resets it to false.
        /// </summary>
        private bool _moleAppeared;
        /// <summary>
        /// True while the confirmation dialog is shown; written only by ChangePaymentUIStates.
        /// </summary>
        private bool _isGemsPopupActive;
        /// <summary>
        /// True while the payment button is shown; written only by ChangePaymentUIStates, so in
        /// adventure-room games it stays false and every payment-button branch is skipped.
        /// </summary>
        private bool _isPaymentPageAvailable;
        /// <summary>
        /// Set once InitializePaymentPageUI has found the popup nodes and attached click handlers;
        /// it guards against subscribing twice and against disposing handlers that were never
        /// added.
        /// </summary>
        private bool _isPaymentPageInitialized;
        /// <summary>
        /// Checked before the lock overlay is re-enabled; defaults to
        /// ProgressiveTouchAreaCanBeEnabled and can be replaced through the setter.
        /// </summary>
        private Func<ProgressiveBarFeatureComponent, bool> _progressiveTouchAreaCanBeEnabledPredicate;
        private ProgressiveBarFeatureConfigDto _configDto;
        private ProgressiveBarFeaturePaymentsDto _paymentsDto;

        /// <summary>
        /// Keeps a second Yes click from starting another DoPayment while the first purchase is
        /// still awaited.
        /// </summary>
        private bool isPurchasing = false;
        
        public ProgressiveBarFeatureComponent(AnimationPlayerComponent animationPlayerComponent,
            MachinesExecutionStrategies machinesExecutionStrategies,
            IReelEngine reelEngine,
            IPositionOnReelsProvider positionOnReelsProvider,
            IEventBusPublisher eventBusPublisher,
            IEventBusSubscriber eventBusSubscriber,
            IExecutionStrategies executionStrategies,
            IGameApi gameApi,
            MachinesEventAggregator machinesEventAggregator,
            BetCalculator betCalculator,
            ITotalBetSegmentation totalBetSegmentation,
            UIFactory uiFactory,
            IOverlayFactory overlayFactory,
            IPaymentPageTemplateService paymentPageTemplateService,
            IFeatureProvider featureProvider,
            IPaymentFlow paymentFlow,
            IGamesProvider gamesProvider)
        {
            _animationPlayer = animationPlayerComponent.AnimationPlayer;
            _machinesExecutionStrategies = machinesExecutionStrategies;
            _reelEngine = reelEngine;
            _positionOnReelsProvider = positionOnReelsProvider;
            _eventBusPublisher = eventBusPublisher;
            _eventBusSubscriber = eventBusSubscriber;
            _executionStrategies = executionStrategies;
            _gameApi = gameApi;
            _machinesEventAggregator = machinesEventAggregator;
            _betCalculator = betCalculator;
            _totalBetSegmentation = totalBetSegmentation;
            _uiFactory = uiFactory;
            _overlayFactory = overlayFactory;
            _paymentPageTemplateService = paymentPageTemplateService;
            _featureProvider = featureProvider;
            _paymentFlow = paymentFlow;
            _gamesProvider = gamesProvider;

            // Fixed identifier shared by every instance of this component.
            Identifier = new FeatureIdentifier("ProgressiveMeterFeatureId", 0);
            Status = new FeatureStatus();
            _subscriptions = new List<IDisposable>();

            _progressiveTouchAreaCanBeEnabledPredicate = ProgressiveTouchAreaCanBeEnabled;
        }

        /// <summary>
        /// Replaces the default rule, which allows enabling only when no free spin is next and
        /// autospins are off.
        /// </summary>
        public void SetPogressiveTouchAreaCanBeEnabledPredicate(Func<ProgressiveBarFeatureComponent, bool> predicate)
        {
            _progressiveTouchAreaCanBeEnabledPredicate = predicate;
        }

        /// <summary>
        /// Has to be called before OnInitialize, because InitActionBuilder, HandleEvent and the
        /// payment logic read these objects without null checks.
        /// </summary>
        public void SetConfigDto(ProgressiveBarFeatureConfigDto configDto, ProgressiveBarFeaturePaymentsDto paymentsDto)
        {
            _configDto = configDto;
            _paymentsDto = paymentsDto;
        }

        /// <summary>
        /// Optional; when not set, OnInitialize creates a default builder from three config values.
        /// </summary>
        public void SetProgressiveBarFeatureDataBuilder(IProgressiveBarFeatureDataBuilder dataBuilder)
        {
            _dataBuilder = dataBuilder;
        }

        /// <summary>
        /// Rebuilds the dto from the start-game config triggers and this spin. When the bar has
        /// completed or failed it clears the autospin flag. Since &amp;&amp; binds tighter than ||,
        /// the bottom panel is disabled when DisableBottomPanelOnFs is set, or else only when the
        /// spin neither was a free spin nor leads into one.
        /// </summary>
        public void OnSpinResponse(SpinResponseEx spinResponse)
        {
            _dto = _dataBuilder.BuildDto(StartGameResponse.ConfigTriggers, spinResponse);
            Log.Info($@"_dto is built in method {nameof(OnSpinResponse)}. IsNull = {_dto == null}");

            if (IsProgressBarCompleted() || IsProgressBarFailed())
            {
                GameEnvironment.SlotState.IsAutospins = false;
                if (_configDto.DisableBottomPanelOnFs || !spinResponse.Spin.NextSpinWillBeFreeSpin && !spinResponse.Spin.WasFreeSpin)
                {
                    DisableBottomPanel();
                }
            }
        }

        public void Run()
        {
            // State becomes Idle right away on the early return; otherwise it returns to Idle in
            // OnProgressBarUpdated when the progress channel finishes.
            Status.State = FeatureState.Ran;

            if (IsFeatureDisabledBySegmentation() || _dataBuilder.ProgressiveConfigStatus == ProgressiveConfigStatus.Absent || GameEnvironment.SlotState.IsFreespins)
            {
                Status.State = FeatureState.Idle;
                return;
            }

            // Stopping the channel here means the new move action does not queue behind leftovers
            // from a previous run.
            if (_animationPlayer.GetChannelState(ProgressiveMeterChannelKey).Status == ChannelStatus.Playing || _animationPlayer.GetChannelState(ProgressiveMeterChannelKey).Status == ChannelStatus.Paused)
            {
                _animationPlayer.StopChannel(ProgressiveMeterChannelKey);
            }

            UpdateProgressBar();
        }

        /// <summary>
        /// Skip requests are ignored; the progress channel plays to its end.
        /// </summary>
        public void TrySkip()
        {

        }

        protected override bool HandleEvent(IEvent e)
        {
            // Queues the lock action on the init channel when segmentation disables the feature,
            // and otherwise a zero-length empty action, so the channel gets an entry in both
            // cases.
            if (SimpleEventWithId.IsSimpleEvent(e, "AddInitAnimationsEvent"))
            {
                _animationPlayer.AddInChannel(InitChannelKey, IsFeatureDisabledBySegmentation() ? _configDto.ActionBuilder.BuildLockProgressBarAction(true) : new EmptyIntervalAction(0));
            }

            // Only reacts to the segment id configured for this feature.
            if (SegmentationTotalBetChangedEvent.TryGetSegmentState(e, _configDto.ProgressBarSegmentationId, out var data))
            {
                CheckProgressiveSegmentation(data);
            }

            // The splash plays in a temporary channel, apart from the progress channel, so it
            // neither waits for nor interrupts progress animations.
            if (SimpleEventWithId.IsSimpleEvent(e, "ProgressiveBarSplash"))
            {
                _animationPlayer.PlayInTemporaryChannel(_configDto.ActionBuilder.BuildShowSplashAction());
            }
            return base.HandleEvent(e);
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Keeps an injected builder; otherwise creates the default one from config ids.
            _dataBuilder = _dataBuilder ?? new ProgressiveBarFeatureDataBuilder(_configDto.PersonageOfFailAppearValue, _configDto.CollectingItemProgressId, _configDto.SpinsProgressId);
            _dto = _dataBuilder.BuildDto(StartGameResponse.ConfigTriggers, StartGameResponse);
            Log.Info($@"_dto is built in method {nameof(OnInitialize)}. IsNull = {_dto == null}");

            // Kept in _subscriptions so OnDispose can dispose both bus subscriptions.
            _subscriptions.Add(_eventBusSubscriber.Subscribe<int>("BRITEVEX.ProgressMap", "SelectProgressMap", ReinitializeProgressBar));
            _subscriptions.Add(_eventBusSubscriber.Subscribe<BonusGameData>("BRITEVEX.BonusGame", "BonusGameEnded", OnBonusGameEnded));

            // Order matters: both nodes have to exist before InitActionBuilder wraps them in
            // resource providers.
            AddProgressBar();
            AddProgressBarLock();
            InitActionBuilder();

            // With an absent progress config the bar is neither restored here nor updated in Run.
            if (_dataBuilder.ProgressiveConfigStatus == ProgressiveConfigStatus.Existent)
            {
                InitializeProgressBar();
            }
        }

        /// <summary>
        /// Restores the state at game load. If the fail personage is already due, _moleAppeared is
        /// set so UpdateProgressBar won't play its appearance again. When payment is allowed (no
        /// feature check required, or the feature segment enabled), the button is shown in its
        /// disabled state, with no dialog.
        /// </summary>
        void InitializeProgressBar()
        {
            if (_dto.ShowPersonageOfFail)
            {
                _moleAppeared = true;
                if (!_paymentsDto.CheckFeatureActive || IsPaymentFeatureEnabled())
                {
                    if (!_isPaymentPageInitialized)
                    {
                        InitializePaymentPageUI();
                    }

                    ChangePaymentUIStates(false, true, true);
                }
            }

            // Plays the init action for the current dto on its own channel, apart from the
            // progress channel.
            _animationPlayer.AddInChannel(AddInitAnimationsChannelKey, _configDto.ActionBuilder.BuildInitProgressBarAction(_dto));
            _animationPlayer.PlayChannel(AddInitAnimationsChannelKey);
        }

        /// <summary>
        /// The touch area is the lock overlay; disabling it stops UnlockProgressbar from receiving
        /// touches.
        /// </summary>
        void DisableProgressiveTouchArea()
        {
            _lockProgressbar.Disabled = true;
        }

        void EnableProgressiveTouchArea()
        {
            // Enabling goes through the predicate, so a configured rule can keep the overlay
            // disabled.
            if (_progressiveTouchAreaCanBeEnabledPredicate(this))
            {
                _lockProgressbar.Disabled = false;
            }
        }

        static bool ProgressiveTouchAreaCanBeEnabled(ProgressiveBarFeatureComponent progressComponent)
        {
            // Reads CurrentResponse, so this must not run before a spin response exists.
            return !progressComponent.CurrentResponse.Spin.NextSpinWillBeFreeSpin
                   && !progressComponent.GameEnvironment.SlotState.IsAutospins;
        }

        /// <summary>
        /// StopFreeSpins handler: shows the bar and overlay again and re-enables the payment button
        /// when it is available and no dialog is open.
        /// </summary>
        void ShowProgressBar(SpinResponseEx spinResponseEx)
        {
            EnablePaymentPage();
            _progressbar.Hidden = false;
            _lockProgressbar.Hidden = false;
        }

        /// <summary>
        /// StartFreeSpins handler: hides both nodes; Run also returns early during free spins.
        /// </summary>
        void HideProgressBar(SpinResponseEx spinResponseEx)
        {
            _progressbar.Hidden = true;
            _lockProgressbar.Hidden = true;
        }

        protected override void OnStart()
        {
            base.OnStart();

            // Calls the static overloads, which initialize each node only when it exists and is
            // not initialized yet.
            InitializeProgressBar(_progressbar);
            InitializeProgressBar(_lockProgressbar);

            // Entering a spin request disables the touch area and payment button; reaching Stop,
            // or leaving autospins, enables them again.
            GameEnvironment.GameStateMachine.BeginMakeRequest.Entered += DisableProgressiveTouchArea;
            GameEnvironment.GameStateMachine.BeginMakeRequest.Entering += DisablePaymentPage;
            GameEnvironment.GameStateMachine.Stop.Entered += EnablePaymentPageButton;
            GameEnvironment.GameStateMachine.Stop.Entered += EnableProgressiveTouchArea;

            GameEnvironment.SlotState.StopAutospins += EnablePaymentPageButton;
            GameEnvironment.SlotState.StartAutospins += DisableProgressiveTouchArea;
            GameEnvironment.SlotState.StopAutospins += EnableProgressiveTouchArea;
            GameEnvironment.SlotState.StartFreeSpins += HideProgressBar;
            GameEnvironment.SlotState.StopFreeSpins += ShowProgressBar;
        }

        /// <summary>
        /// Each handler attached in OnStart is detached here with the same delegate, so a restart
        /// does not attach it twice.
        /// </summary>
        protected override void OnStop()
        {
            DeinitializeProgressBar(_progressbar);
            DeinitializeProgressBar(_lockProgressbar);

            GameEnvironment.GameStateMachine.BeginMakeRequest.Entered -= DisableProgressiveTouchArea;
            GameEnvironment.GameStateMachine.BeginMakeRequest.Entering -= DisablePaymentPage;
            GameEnvironment.GameStateMachine.Stop.Entered -= EnablePaymentPageButton;
            GameEnvironment.GameStateMachine.Stop.Entered -= EnableProgressiveTouchArea;

            GameEnvironment.SlotState.StopAutospins -= EnablePaymentPageButton;
            GameEnvironment.SlotState.StartAutospins -= DisableProgressiveTouchArea;
            GameEnvironment.SlotState.StopAutospins -= EnableProgressiveTouchArea;
            GameEnvironment.SlotState.StartFreeSpins -= HideProgressBar;
            GameEnvironment.SlotState.StopFreeSpins -= ShowProgressBar;

            base.OnStop();
        }

        protected override void OnDispose()
        {
            // Detaches the button handlers only if InitializePaymentPageUI ran.
            UnsubscribePaymentPageUI();
            _lockProgressbar.TouchEvent -= UnlockProgressbar;

            // The holders may be null if their scene lookup found nothing, hence the
            // null-conditional removal.
            _holder?.RemoveChild(_progressbar);
            _resourceProvider.DisposeIfNotNull();
            _resourceProvider = null;

            _lockHolder?.RemoveChild(_lockProgressbar);
            _lockResourceProvider.DisposeIfNotNull();
            _soundsResourceProvider.DisposeIfNotNull();

            _subscriptions.DisposeAll();
            _subscriptions.Clear();
            base.OnDispose();
        }

        /// <summary>
        /// Builds three named resource providers, two backed by the bar and overlay nodes and one
        /// by the game sounds, each wrapped in validation and a cache. They are handed to the
        /// action builder with ResourceIdMapping so its actions can resolve resources by id.
        /// </summary>
        private void InitActionBuilder()
        {
            _resourceProvider = new ResourceProviderWithCache(new ResourceProviderWithValidation(new ResourceProvider("progressiveBar", _progressbar, true)));
            _lockResourceProvider = new ResourceProviderWithCache(new ResourceProviderWithValidation(new ResourceProvider("lockProgressiveBar", _lockProgressbar, true)));
            _soundsResourceProvider = new ResourceProviderWithCache(new ResourceProviderWithValidation(new ResourceProvider("progressiveBarSounds", GameEnvironment.Sounds, false)));

            _configDto.ActionBuilder.SetActionFactoryContainer(new DefaultActionFactoryContainerProvider(GameEnvironment.SlotEventDispatcher, _positionOnReelsProvider, _reelEngine, null)
                                                              .GetActionFactoryContainer(new List<IResourceProvider>
                                                              {
                                                                  _resourceProvider,
                                                                  _lockResourceProvider,
                                                                  _soundsResourceProvider
                                                              },
                                                               _configDto.ResourceIdMapping));
        }

        /// <summary>
        /// The first time a run shows the fail personage, payment is offered when allowed. During
        /// autospins the button is shown enabled without a request; otherwise the payment page is
        /// requested at once. Then the personage animation plays. When progress is finished the
        /// button is hidden. The move action is queued, plus the fail action when failed, for
        /// example with SpinsInfo 0 of 10. A finish callback is registered and the channel played.
        /// </summary>
        void UpdateProgressBar()
        {
            if (!_moleAppeared && _dto.ShowPersonageOfFail)
            {
                _moleAppeared = true;
                if (!_paymentsDto.CheckFeatureActive || IsPaymentFeatureEnabled())
                {
                    if (GameEnvironment.SlotState.IsAutospins)
                    {
                        if (!_isPaymentPageInitialized)
                        {
                            InitializePaymentPageUI();
                        }

                        // Third argument false leaves the button enabled, so the player can open
                        // the offer after autospins.
                        ChangePaymentUIStates(false, true, false);
                    }
                    else
                    {
                        SendPaymentPageRequest();
                    }
                }

                _animationPlayer.PlayInTemporaryChannel(_configDto.ActionBuilder.BuildShowPersonageOfFailAction());
            }

            if (_isPaymentPageAvailable && IsProgressFinished())
            {
                ChangePaymentUIStates(false, false, true);
            }

            // Move and fail actions go into the same channel, so the fail animation starts only
            // after the bar has moved.
            _animationPlayer.AddInChannel(ProgressiveMeterChannelKey, _configDto.ActionBuilder.BuildProgressBarMoveAction(_dto));
            if (IsProgressBarFailed())
            {
                _animationPlayer.AddInChannel(ProgressiveMeterChannelKey, _configDto.ActionBuilder.BuildFailAction(_dto));
            }

            _animationPlayer.RegisterOnChannelFinished(ProgressiveMeterChannelKey, OnProgressBarUpdated);

            _animationPlayer.PlayChannel(ProgressiveMeterChannelKey);
        }

        /// <summary>
        /// Called when the progress channel finishes: it frees the feature and, if progress
        /// completed or failed, plays the disable action and then publishes OpenProgressMap for
        /// this game.
        /// </summary>
        void OnProgressBarUpdated(string obj)
        {
            Status.State = FeatureState.Idle;

            if (IsProgressFinished())
            {
                _animationPlayer.AddInChannel(ProgressiveMeterChannelKey, _configDto.ActionBuilder.BuildDisableProgressBarAction());
                _animationPlayer.PlayChannel(ProgressiveMeterChannelKey);
                _animationPlayer.RegisterOnChannelFinished(ProgressiveMeterChannelKey, _ =>
                {
                    _eventBusPublisher.Publish("BRITEVEX.ProgressMap", "OpenProgressMap", new OpenProgressMapParams(GameId, false));
                });
            }
        }

        /// <summary>
        /// Acts only on a real lock-state change: a different state that is not a switch between
        /// EqualSegment and AboveSegment, which are both unlocked. For example BelowSegment to
        /// AboveSegment plays unlock and enables the button, while EqualSegment to AboveSegment
        /// only updates the previous state.
        /// </summary>
        void CheckProgressiveSegmentation(SegmentationTotalBetChangedState data)
        {
            _featureState = data;

            if (_featureState != _previousFeatureState && IsPreviousFeatureStateChanged())
            {
                if (_animationPlayer.GetChannelState(ProgressiveMeterChannelKey).Status == ChannelStatus.Playing || _animationPlayer.GetChannelState(ProgressiveMeterChannelKey).Status == ChannelStatus.Paused)
                {
                    _animationPlayer.StopChannel(ProgressiveMeterChannelKey);
                }

                // Before InitActionBuilder or after OnDispose there is no provider to build
                // actions with. The early return also leaves _previousFeatureState unchanged, so
                // the same change is acted on at the next event.
                if (_resourceProvider == null)
                {
                    return;
                }
              
                if (_featureState == SegmentationTotalBetChangedState.AboveSegment || _featureState == SegmentationTotalBetChangedState.EqualSegment)
                {
                    _animationPlayer.AddInChannel(ProgressiveMeterChannelKey, _configDto.ActionBuilder.BuildUnlockProgressBarAction(_firstStart));
                    _animationPlayer.PlayChannel(ProgressiveMeterChannelKey);

                    EnablePaymentPage();
                }
                else
                {
                    DisablePaymentPage();

                    _animationPlayer.AddInChannel(ProgressiveMeterChannelKey, _configDto.ActionBuilder.BuildLockProgressBarAction(_firstStart));
                    _animationPlayer.PlayChannel(ProgressiveMeterChannelKey);
                }

                if (_firstStart)
                {
                    _firstStart = false;
                }
            }

            _previousFeatureState = _featureState;
        }

        /// <summary>
        /// False only for EqualSegment to AboveSegment or AboveSegment to EqualSegment; every other
        /// pair counts as changed.
        /// </summary>
        bool IsPreviousFeatureStateChanged()
        {
            return (_previousFeatureState != SegmentationTotalBetChangedState.EqualSegment || _featureState != SegmentationTotalBetChangedState.AboveSegment) &&
                   (_previousFeatureState != SegmentationTotalBetChangedState.AboveSegment || _featureState != SegmentationTotalBetChangedState.EqualSegment);
        }

        bool IsProgressFinished()
        {
            return IsProgressBarCompleted() || IsProgressBarFailed();
        }

        /// <summary>
        /// Completed at or past the size, for example 5 of 5; a size of zero with progress zero
        /// also counts as completed.
        /// </summary>
        bool IsProgressBarCompleted()
        {
            return _dto.CollectingInfo.CurrentProgress >= _dto.CollectingInfo.ProgressSize;
        }

        /// <summary>
        /// Progress of zero on a spins track of positive size means failure; a track size of zero
        /// never fails.
        /// </summary>
        bool IsProgressBarFailed()
        {
            return _dto.SpinsInfo.ProgressSize > 0 && _dto.SpinsInfo.CurrentProgress == 0;
        }

        /// <summary>
        /// Raising EndAutoSpin only while autospins are running avoids sending the event when
        /// nothing is running.
        /// </summary>
        void StopAutospin()
        {
            if (GameEnvironment.SlotState.IsAutospins)
            {
                _machinesEventAggregator.EndAutoSpin.Raise();
            }
        }

        /// <summary>
        /// None, EmptySegment and BelowSegment disable the feature; AboveSegment and EqualSegment
        /// allow it.
        /// </summary>
        bool IsFeatureDisabledBySegmentation()
        {
            return _featureState == SegmentationTotalBetChangedState.EmptySegment ||
                   _featureState == SegmentationTotalBetChangedState.BelowSegment ||
                   _featureState == SegmentationTotalBetChangedState.None;
        }

        /// <summary>
        /// Runs on SelectProgressMap. StartGame uses this component's GameId and ContestId, retries
        /// with a popup when there is no connection, and shows errors on API exceptions; both
        /// strategies yield the cancelled result on DisposeToken.
        /// </summary>
        async void ReinitializeProgressBar(int gameId)
        {
            Log.Info("Calling start game");
            var editedStartGameResultResult = await Exec.AsyncBlock(() => 
                _gameApi.StartGame(GameId, ContestId).AsMachinesRequestResult())
                .With(func => _executionStrategies.RetryIfNoInternetWithPopup(func, 
                                                                             GlobalViewContext, 
                                                                             MachinesRequestResult<StartGameResponseEx>.CancelledResult,
                                                                             DisposeToken))
                .With(func => _machinesExecutionStrategies.ShowErrorOnApiResponseException(func, 
                                                                                          GlobalViewContext, 
                                                                                          MachinesRequestResult<StartGameResponseEx>.CancelledResult, 
                                                                                          DisposeToken))
                .Build();

            // The component may have been disposed while awaiting; nothing below may touch its
            // nodes then.
            if (DisposeToken.IsCancellationRequested) return;

            if (editedStartGameResultResult.IsCompleted)
            {
                Log.Info("Start game responce is received");
                if (_isPaymentPageAvailable)
                {
                    ChangePaymentUIStates(false, false, true);
                }

                // Copies four fields into the existing StartGameResponse object instead of
                // replacing it, so later BuildDto calls in OnSpinResponse see the new config
                // triggers.
                StartGameResponse.Configs = editedStartGameResultResult.Result.Configs;
                StartGameResponse.ConfigTriggers = editedStartGameResultResult.Result.ConfigTriggers;
                StartGameResponse.Features = editedStartGameResultResult.Result.Features;
                StartGameResponse.FeatureStates = editedStartGameResultResult.Result.FeatureStates;

                _dto = _dataBuilder.BuildDto(StartGameResponse.ConfigTriggers, StartGameResponse);
                Log.Info($@"_dto is built in method {nameof(ReinitializeProgressBar)}. IsNull = {_dto == null}");

                _animationPlayer.AddInChannel(AddInitAnimationsChannelKey, _configDto.ActionBuilder.BuildInitProgressBarAction(_dto));

                _animationPlayer.PlayChannel(AddInitAnimationsChannelKey);
                GameEnvironment.SlotEventDispatcher.Dispatch(new SimpleEventWithId("ProgressReseted", null));
                EnableBottomPanel();

                // Lets the next run show the fail personage and offer payment again.
                _moleAppeared = false;
            }
        }

        /// <summary>
        /// The bar is created even when no progress_holder exists, but it is only attached to the
        /// scene when the holder is found.
        /// </summary>
        void AddProgressBar()
        {
            _holder = GameEnvironment.RootScene.BfSearch<ContainerNode>("progress_holder");

            _progressbar = SceneFactory.CreateAndInitialize<AbstractNode>("slot/popups/progressBar/scene.object");
            _holder?.AddChild(_progressbar);
        }

        /// <summary>
        /// The type parameter is not read; the text shows the option cost. The dialog opens only
        /// when no free spin is next, and the button stays visible but disabled while the dialog is
        /// open.
        /// </summary>
        void ShowPaymentPage(PaymentPageType type, PaymentPageTemplateOptionModel option)
        {
            if (_isPaymentPageAvailable)
            {
                EnableBottomPanel();
            }

            _paymentTxt.TextRenderer.Text = option.Cost.ToString();
            ChangePaymentUIStates(!CurrentResponse.Spin.NextSpinWillBeFreeSpin, true, true);
        }

        /// <summary>
        /// Re-enables the button after a spin only if no free spin is next and the progress run has
        /// not finished.
        /// </summary>
        void EnablePaymentPageButton()
        {
            if (!CurrentResponse.Spin.NextSpinWillBeFreeSpin && !IsProgressFinished())
            {
                EnablePaymentPage();
            }
        }

        void EnablePaymentPage()
        {
            // The button stays disabled while the dialog is open.
            if (_isPaymentPageAvailable && !_isGemsPopupActive)
            {
                ChangePaymentPageButtonState(false);
            }
        }

        /// <summary>
        /// With the dialog open, it is closed and the button stays visible but disabled; otherwise
        /// only the button is disabled.
        /// </summary>
        void DisablePaymentPage()
        {
            if (_isPaymentPageAvailable)
            {
                if (!_isGemsPopupActive)
                {
                    ChangePaymentPageButtonState(true);
                }
                else
                {
                    ChangePaymentUIStates(false, true, true);
                }
            }
        }

        /// <summary>
        /// Keeps the Disabled flag and the button's visual state machine in step.
        /// </summary>
        void ChangePaymentPageButtonState(bool isDisabled)
        {
            _paymentButton.Disabled = isDisabled;
            _paymentButton.PostStateMachineEvent(isDisabled ? "dis" : "up");
        }

        /// <summary>
        /// Has no effect in adventure-room games. When isShowButton is false the button is hidden
        /// and its Disabled flag is left unchanged; both flags are stored only inside this branch.
        /// </summary>
        void ChangePaymentUIStates(bool isShowDialog, bool isShowButton, bool isTouchAreaDisabled)
        {
            if (!_gamesProvider.GamesRepository.GetById(GameId).IsAdventureRoom)
            {
                _paymentPopup.PostStateMachineEvent(isShowDialog ? "show" : "default");
                _paymentButton.PostStateMachineEvent(isShowButton ? "up" : "hide");
                if (isShowButton)
                {
                    ChangePaymentPageButtonState(isTouchAreaDisabled);
                }

                _isPaymentPageAvailable = isShowButton;
                _isGemsPopupActive = isShowDialog;
            }
        }

        /// <summary>
        /// When the button is available, autospins stop and the button and bottom panel are
        /// disabled until RequestedPaymentPage or the purchase enables them again; the page request
        /// is sent in every case.
        /// </summary>
        void SendPaymentPageRequest()
        {
            if (_isPaymentPageAvailable)
            {
                StopAutospin();
                ChangePaymentPageButtonState(true);
                DisableBottomPanel();
            }

            RequestedPaymentPage(_paymentsDto.PaymentPageType);
        }

        /// <summary>
        /// Yes-button handler; isPurchasing is cleared at the end of DoPayment.
        /// </summary>
        void SendDoPaymentRequest()
        {
            if(!isPurchasing)
            {
                isPurchasing = true;
                DisableBottomPanel();
                DoPayment(_optionModel, _paymentsDto.PaymentType);
            }
        }

        /// <summary>
        /// No-button handler: closes the dialog and leaves the button visible and enabled.
        /// </summary>
        void RefusePayment()
        {
            ChangePaymentUIStates(false, true, false);
        }

        /// <summary>
        /// Also disables the cheat area, so neither can start a spin during the payment flow.
        /// </summary>
        void DisableBottomPanel()
        {
            _machinesEventAggregator.DisableBottomPanel.Raise();
            _machinesEventAggregator.DisableCheatArea.Raise();
        }

        void EnableBottomPanel()
        {
            _machinesEventAggregator.EnableBottomPanel.Raise();
            _machinesEventAggregator.EnableChaetArea.Raise();
        }

        /// <summary>
        /// Looks up the popup, its text, the Yes and No buttons, and the payment button under the
        /// progress bar node, then wires the three click handlers. The _paymentTxt assignment needs
        /// the found node to be a TextRendererNode.
        /// </summary>
        void InitializePaymentPageUI()
        {
            _paymentPopup = _progressbar.BfSearch<ControlNode>("gem_popup");
            _paymentTxt = _paymentPopup.BfSearch<BitmapTextNode>($"txt_{0}");
            _paymentYesButton = _paymentPopup.BfSearch<ButtonNode>("yes_btn");
            _paymentNoButton = _paymentPopup.BfSearch<ButtonNode>("no_btn");
            _paymentButton = _progressbar.BfSearch<ButtonNode>("btn_gem");

            _paymentButton.Clicked += SendPaymentPageRequest;
            _paymentYesButton.Clicked += SendDoPaymentRequest;
            _paymentNoButton.Clicked += RefusePayment;
            _isPaymentPageInitialized = true;
        }

        void UnsubscribePaymentPageUI()
        {
            if (_isPaymentPageInitialized)
            {
                _paymentButton.Clicked -= SendPaymentPageRequest;
                _paymentYesButton.Clicked -= SendDoPaymentRequest;
                _paymentNoButton.Clicked -= RefusePayment;
            }
        }

        void AddProgressBarLock()
        {
            _lockHolder = GameEnvironment.RootScene.BfSearch<ContainerNode>("lock_holder");

            // The cast requires the scene's root node to be a WidgetNode, because TouchEvent and
            // Disabled are used on it.
            _lockProgressbar = (WidgetNode)SceneFactory.CreateAndInitialize<AbstractNode>("slot/popups/LockProgressBar/scene.object");
            _lockProgressbar.TouchEvent += UnlockProgressbar;

            _lockHolder?.AddChild(_lockProgressbar);
        }

        /// <summary>
        /// Touch handler of the lock overlay. EmptySegment shows an OK popup, then bubbles an event
        /// to open the arena. BelowSegment raises the total bet to at least the feature's segment
        /// and accepts the touch. Other states do nothing.
        /// </summary>
        async void UnlockProgressbar(WidgetNode widgetNode, AbstractTouchEvent abstractTouchEvent)
        {
            if (_featureState == SegmentationTotalBetChangedState.EmptySegment)
            {
                await this.CreateAndShowPopup(_overlayFactory, () => _uiFactory.CreateAndInitialize<GenericPopup>().WithOneButton(AppResources.Popups_btnName_Ok, AppResources.Popups_title_OopsEMark));

                GameEnvironment.SlotEventDispatcher.Bubble(OpenArenaEvent.Default);
            }
            else if (_featureState == SegmentationTotalBetChangedState.BelowSegment)
            {
                _betCalculator.ChangeTotalBetHigherOrEqualThen(_totalBetSegmentation.GetSegmentByFeatureName(_configDto.ProgressBarSegmentationId));
                abstractTouchEvent.Accept();
            }
        }


        async void RequestedPaymentPage(PaymentPageType paymentPageType)
        {
            // Requests a single page type, with Legacy as the second argument.
            PaymentPageTemplateModel paymentPage = await _paymentPageTemplateService.GetPaymentPage(new[] { paymentPageType }, PaymentPageType.Legacy);
            
            // Takes the first option of the first card of the first holder; an empty list at any
            // step yields null.
            _optionModel = paymentPage.CardHolders.FirstOrDefault()?.Cards.FirstOrDefault()?.Options.FirstOrDefault();

            if (_optionModel != null)
            {
                if (!_isPaymentPageInitialized)
                {
                    InitializePaymentPageUI();
                }

                ShowPaymentPage(paymentPageType, _optionModel);
            }
            else if (_isPaymentPageAvailable)
            {
                ChangePaymentPageButtonState(false);
                EnableBottomPanel();
            }
        }

        bool IsPaymentFeatureEnabled()
        {
            // Payment is allowed only when the configured feature name is an enabled segment.
            return _featureProvider.IsSegmentIdEnabled(_paymentsDto.PaymentFeatureName);
        }

        /// <summary>
        /// Buys the option with the second currency. On Completed the button is hidden and the
        /// protect animation plays for the current dto. The bottom panel is enabled in both
        /// branches, and isPurchasing is cleared only after the await so another purchase can
        /// start.
        /// </summary>
        async void DoPayment(PaymentPageTemplateOptionModel option, TransactionSourceType sourceType)
        {
            var paymentResponse = await _paymentFlow.BuyWithSecondCurrency(this, option.PageAttributeId  , option.Cost, sourceType, option.CurrencyId);

            if (paymentResponse == SecondCurrencySpendingResultType.Completed)
            {
                ChangePaymentUIStates(false, false, true);
                _animationPlayer.PlayInTemporaryChannel(_configDto.ActionBuilder.BuildProgressProtectAction(_dto));
                EnableBottomPanel();
            }
            else
            {
                EnableBottomPanel();
            }

            isPurchasing = false;
        }

        void OnBonusGameEnded(BonusGameData data)
        {
            // Only bonus types listed in config enable the bottom panel again.
            if (_configDto.EnableBottomPanelAfterBonus.Contains(data.Type))
            {
                EnableBottomPanel();
            }
        }

        /// <summary>
        /// Checks null and IsInitialized so OnStart can run when a node is missing or was already
        /// initialized.
        /// </summary>
        static void InitializeProgressBar(AbstractNode progressBar)
        {
            if (progressBar != null && !progressBar.IsInitialized)
            {
                progressBar.Initialize();
            }
        }

        /// <summary>
        /// Mirror of the initializer: it deinitializes only nodes that exist and are initialized.
        /// </summary>
        static void DeinitializeProgressBar(AbstractNode progressBar)
        {
            if (progressBar != null && progressBar.IsInitialized)
            {
                progressBar.Deinitialize();
            }
        }
    }
}
