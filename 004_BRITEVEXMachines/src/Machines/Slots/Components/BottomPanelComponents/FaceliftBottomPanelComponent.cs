/*
 * Builds and drives the facelift slot bottom panel: it creates the panel view, fills it with
 * presenter blocks made by a presenter factory, and connects it to the state machine, the event
 * bus and the machine event aggregator. InitData chooses the options (custom spin button, lock
 * manager) and the presenter factory, so it only takes effect when it runs before OnInitialize.
 * OnInitialize creates the panel, the factory (a default one if none is set) and the blocks, then
 * subscribes to bus topics. OnStart and OnStop add and remove the orientation and free-spin
 * recovery handlers. Win amounts arrive through HandleEvent and go to the total-win presenter.
 * String commands on the "BottomPanelLock" topic map to panel, spin, skip and popup actions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Exec;
using EventBus;
using EventBus.Extensions;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.Contracts.Property;
using BRITEVEX.EventBusExtensions.Params.MachineBottomPanel;
using BRITEVEX.Machines.EventBus.SlotSyncPoints.Contract;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.SlotEngine;
using BRITEVEX.Machines.Slots.Components.Actions.SkipAnimationComponents;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents.Factory;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents.Interfaces;
using BRITEVEX.Machines.Slots.Components.Composite;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.UI.Panels;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;
using Core.Controllers.Infra.Events;
using Evtero;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using ReelsEngine.BaseGame.StateMachine.States;
using BRITEVEX.Machines.Controllers.Events;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelComponents
{
    public class FaceliftBottomPanelComponent : DefaultBottomPanelComponent, IBottomPanelSceneBehaviourTarget, IFeatureCore, IEventBusPublisherAccessor, ILockable
    {
        /// <summary>
        /// Must be set before OnInitialize, which creates the lock manager that IsUnlocked,
        /// DisableBlocks and RestoreBlocks then use.
        /// </summary>
        public bool UseLockControlManager;
        public bool IsUnlocked => _lockControlManager.IsUnlocked;
        public readonly ICompositeTotalBet CompositeTotalBet;
        /// <summary>
        /// If this is still null when OnInitialize runs, CreatePresenterFactory picks a factory
        /// based on UseAccumulatedInitialWin. InitData replaces it with the multiplier factory.
        /// </summary>
        public IFaceliftBottomPanelPresenterFactory PresenterFactory;
        protected readonly Game Game;
        protected readonly BetManager BetManager;
        protected readonly UIFactory UiFactory;
        protected readonly IOverlayFactory LoadingOverlayFactory;
        protected readonly IPropertyProvider PropertyProvider;
        protected readonly IEventBusPublisher EventBusPublisher;
        protected readonly IEventBusSubscriber EventBusSubscriber;
        protected readonly AutospinFeature AutospinFeature;
        /// <summary>
        /// Read in OnInitialize, OnStart and OnStop. Subclasses change it in their constructor,
        /// before any of those run.
        /// </summary>
        protected bool UseAccumulatedInitialWin = true;
        protected FaceliftMachineBottomPanel BottomPanel;
        protected IBottomPanelButtonsPresenter SpinStopPresenter;
        protected IShowTotalWinInfoPresenter ShowTotalWinInfo;
        protected IBottomPanelButtonsPresenter AutoSpinPresenter;
        protected IBottomPanelButtonsPresenter MaxBetPresenter;
        private FeaturesEventDto _featuresEventDto;
        private MachinesEventAggregator _machinesEventAggregator;
        /// <summary>
        /// Filled in OnInitialize and disposed in OnDispose. When EventBusSubscriber is null, each
        /// Subscribe call is skipped and a null entry is added instead.
        /// </summary>
        private List<IDisposable> _subscribeBottomLock;
        private LockControlManager _lockControlManager;
        private CustomSpinStopPanel _spinStopPanel;
        /// <summary>
        /// Holds the same aggregator as _machinesEventAggregator. It is passed to the custom spin
        /// stop presenter.
        /// </summary>
        private readonly MachinesEventAggregator _aggregator;
        private readonly Autofac.ILifetimeScope _scope;
        /// <summary>
        /// Set by InitData from "CustomSpinStop". When true, OnInitialize builds a spin panel
        /// around the scene's "spin_button", and ClickProvider switches to that panel.
        /// </summary>
        protected bool _customSpinStop;

        public FaceliftBottomPanelComponent(Game game, BetManager betManager,
           UIFactory uiFactory, IOverlayFactory loadingOverlayFactory, IPropertyProvider propertyProvider,
           MachinesEventAggregator machinesEventAggregator, IEventBusPublisher eventBusPublisher,
           AutospinFeature autospinFeature, ICompositeTotalBet compositeTotalBet, IEventBusSubscriber eventBusSubscriber = null) : base(machinesEventAggregator)
        {
            this.Game = game;
            this.BetManager = betManager;
            this.UiFactory = uiFactory;
            this.LoadingOverlayFactory = loadingOverlayFactory;
            this.PropertyProvider = propertyProvider;
            this.EventBusPublisher = eventBusPublisher;
            this.EventBusSubscriber = eventBusSubscriber;
            this.AutospinFeature = autospinFeature;
            this.CompositeTotalBet = compositeTotalBet;
            this._machinesEventAggregator = machinesEventAggregator;
            this._aggregator = machinesEventAggregator;
        }

        protected override void OnInitialize()
        {
            // The factory gets the component's scope before the panel is created from it.
            UiFactory.WithScope(Scope);
            base.OnInitialize();
            BottomPanel = UiFactory.CreateAndInitialize<FaceliftMachineBottomPanel>();
            CreatePresenterFactory();
            RegisterBlocks();
            // All three states point at OnStartFirstSpin, which unsubscribes all three on its
            // first call, so the total-win reset runs once, on whichever state is entered first.
            StateMachine.BeginMakeRequest.Entering += OnStartFirstSpin;
            StateMachine.BonusRecovery.Entering += OnStartFirstSpin;
            StateMachine.Scatter.Entering += OnStartFirstSpin;
            BottomPanel.SetSlotEventDispatcher(GameEnvironment.SlotEventDispatcher);
            // The request is published only after BottomPanel exists. Its callback,
            // HandleBottomPanelPlaceHolderContent, places whatever content the responder supplies.
            EventBusPublisher.Publish("BRITEVEX.Machines:BottomPanel", "GetBottomPanelPlaceHolderContent", new GetBottomPanelPlaceHolderContentRequest(ViewContext, HandleBottomPanelPlaceHolderContent));
            _subscribeBottomLock = new List<IDisposable>();
            _subscribeBottomLock.Add(EventBusSubscriber?.Subscribe<FeatureDtoEvent>("ConfigEvents", "BottomPanelLock", featureDtoEvent =>
            {
                BottomPanelManager(featureDtoEvent.AnimationSet);
            }));
            if (UseLockControlManager)
            {
                // The manager receives the base DisableBlocks and RestoreBlocks rather than the
                // overrides below, so locking through it does not re-enter those overrides, which
                // call the manager.
                _lockControlManager = new LockControlManager(nameof(FaceliftBottomPanelComponent), base.DisableBlocks, base.RestoreBlocks);
                _subscribeBottomLock.Add(EventBusSubscriber?.Subscribe<string>("BRITEVEX.Machines:BottomPanel",
                    "BottomPanelLockByManager", _lockControlManager.Lock));
                _subscribeBottomLock.Add(EventBusSubscriber?.Subscribe<string>("BRITEVEX.Machines:BottomPanel",
                    "BottomPanelUnlockByManager", _lockControlManager.UnLock));
            }
            InitExternalHolders();
            if (_customSpinStop)
            {
                _spinStopPanel = new CustomSpinStopPanel(GameEnvironment.RootScene.BfSearch<ButtonNode>("spin_button"));
                // This is registered in addition to the factory's spin stop presenter, which
                // RegisterBlocks has already registered. The custom panel fills both panel
                // arguments.
                RegisterSpinBlock(new SpinStopPresenter(ItemFactory, _spinStopPanel, _spinStopPanel, this, BottomPanelSounds, _aggregator));
            }
        }

        private void InitExternalHolders()
        {
            // Announces the panel's holders so other modules can place content in them.
            // DisposeExternalHolders later announces their keys as cleaned.
            var eventData = new BottomPanelPlaceHoldersReadyEventData(ViewContext, BottomPanel.Holders);
            EventBusPublisher.Publish("BRITEVEX.Machines:BottomPanel", "BottomPanelPlaceHoldersReady",
                eventData);
        }

        protected override void OnStart()
        {
            base.OnStart();
            this.MachinesEventAggregator.OrientationChanged.Subscribe(BottomPanel.ChangeOrientation);
            if (UseAccumulatedInitialWin)
            {
                // OnStop checks the same flag before unsubscribing, so the flag must not change
                // between start and stop.
                GameEnvironment.GameStateMachine.FreeSpinRecovery.ParamedEntered += FreeSpinRecoveryOnParamedEntered;
            }
        }

        protected override void OnStop()
        {
            if (UseAccumulatedInitialWin)
            {
                GameEnvironment.GameStateMachine.FreeSpinRecovery.ParamedEntered -= FreeSpinRecoveryOnParamedEntered;
            }

            this.MachinesEventAggregator.OrientationChanged.Unsubscribe(BottomPanel.ChangeOrientation);
            base.OnStop();
        }

        private void OnStartFirstSpin()
        {
            BottomPanel.TotalWinValue();
            StateMachine.BeginMakeRequest.Entering -= OnStartFirstSpin;
            StateMachine.BonusRecovery.Entering -= OnStartFirstSpin;
            StateMachine.Scatter.Entering -= OnStartFirstSpin;
        }

        /// <summary>
        /// A factory assigned earlier, for example by InitData, is kept and a default is chosen
        /// only when none exists. Init is called on whichever factory results, with this component
        /// as the last argument.
        /// </summary>
        protected virtual void CreatePresenterFactory()
        {
            if (this.PresenterFactory == null)
            {
                if (UseAccumulatedInitialWin)
                {
                    this.PresenterFactory = new AccumulativeInitialTotalWinBottomPanelPresentoryFactory();
                }
                else
                {
                    this.PresenterFactory = new DefaultFaceliftBottomPanelPresenterFactory();
                }
            }

            this.PresenterFactory.Init(this.Game, this.BetManager, LoadingOverlayFactory, this.PropertyProvider,
                MachinesEventAggregator, ItemFactory, GameEnvironment,
                BottomPanelSounds, BottomPanel, GameId, AutospinFeature, this);
        }

        /// <summary>
        /// SpinStopPresenter, ShowTotalWinInfo, MaxBetPresenter and AutoSpinPresenter are kept for
        /// later use. AutoSpinPresenter stays null when autospin is off for the game. The welcome
        /// text presenter is added straight to Blocks instead of going through a Register call.
        /// </summary>
        protected virtual void RegisterBlocks()
        {
            RegisterSpinBlock(this.SpinStopPresenter = this.PresenterFactory.CreateSpinStopPresenter());
            RegisterBlock(this.PresenterFactory.CreateShowTotalBetInfoPresenter());
            RegisterBlock(this.ShowTotalWinInfo = this.PresenterFactory.CreateShowTotalWinInfoPresenter());
            RegisterBlock(this.PresenterFactory.CreatePaytablePresenter());
            var maxBetTooltipBlock = CreateMaxBetTooltipBlock();
            RegisterMaxBetBlock(this.MaxBetPresenter = this.PresenterFactory.CreateMaxBetPresenter(maxBetTooltipBlock));
            if (AutospinFeature.IsAutospinEnable(GameId))
            {
                RegisterAutospin(this.AutoSpinPresenter = this.PresenterFactory.CreateAutoSpinPresenter());
            }

            RegisterBlock(this.PresenterFactory.CreateChangingBetPresenter());
            RegisterBlock(this.PresenterFactory.CreateFreeSpinsIndicatorPresenter());
            Blocks.Add(this.PresenterFactory.CreateWelcomeTextPresenter());
        }

        protected virtual MaxBetTooltipBlock CreateMaxBetTooltipBlock()
        {
            return PresenterFactory.CreateMaxBetTooltipBlock();
        }

        /// <summary>
        /// Prefers a "max_bet_tooltip" node in the root scene, wrapped in CustomMaxBetTooltip. It
        /// falls back to the panel itself when there is no scene or no such node.
        /// </summary>
        public virtual IMaxBetTooltip GetMaxBetTooltip()
        {
            var scene = GameEnvironment.RootScene;
            if (scene != null)
            {
                var tooltip = scene.BfSearch<ControlNode>("max_bet_tooltip");
                if (tooltip != null)
                {
                    return new CustomMaxBetTooltip(tooltip);
                }
            }

            return BottomPanel;
        }

        /// <summary>
        /// Subscriptions are disposed first so no further lock commands arrive. Holders are cleaned
        /// and their keys published before the panel is disposed, because the key list is read from
        /// BottomPanel.Holders.
        /// </summary>
        protected override void OnDispose()
        {
            _subscribeBottomLock?.DisposeAll();
            _subscribeBottomLock?.Clear();
            DisposeExternalHolders();
            BottomPanel.Dispose();
            EventBusPublisher.PublishSimple("BRITEVEX.Machines:BottomPanel", "BottomPanelPlaceHolderContentReleased");
            base.OnDispose();
        }

        private void DisposeExternalHolders()
        {
            BottomPanel.CleanHolders();
            EventBusPublisher.Publish<IReadOnlyCollection<string>>("BRITEVEX.Machines:BottomPanel", "BottomPanelPlaceHoldersCleaned",
                new System.Collections.ObjectModel.ReadOnlyCollection<string>(BottomPanel.Holders.Keys.ToArray()));
        }

        protected override void Show()
        {
            Scenes.BottomPanelScene.AddChild(BottomPanel);
        }

        protected override void Hide()
        {
            Scenes.BottomPanelScene.RemoveChild(BottomPanel);
        }

        /// <summary>
        /// With the manager on, a restore becomes an unlock under the IgnoreCase key, and the
        /// manager calls the base restore it was given.
        /// </summary>
        protected override void RestoreBlocks()
        {
            if (UseLockControlManager)
            {
                _lockControlManager.UnLock(LockControlManager.IgnoreCase);
                return;
            }

            base.RestoreBlocks();
        }

        /// <summary>
        /// With the manager on, a disable becomes a lock under the IgnoreCase key, and the manager
        /// calls the base disable it was given.
        /// </summary>
        protected override void DisableBlocks()
        {
            if (UseLockControlManager)
            {
                _lockControlManager.Lock(LockControlManager.IgnoreCase);
                return;
            }

            base.DisableBlocks();
        }

        protected override ISpinStopClickProvider ClickProvider => _spinStopPanel == null ? BottomPanel : (ISpinStopClickProvider)_spinStopPanel;

        /// <summary>
        /// Each of the three handled events still goes to base.HandleEvent, and its result is what
        /// is returned.
        /// </summary>
        protected override bool HandleEvent(IEvent e)
        {
            if (e is WinAmountEvent)
            {
                SetTotalWin((WinAmountEvent) e);
            }
            else if (e is LoadEvent)
            {
                BottomPanel.Initialize();
            }
            else if (e is UnloadEvent)
            {
                // The panel is deinitialized before its content hierarchy is unloaded.
                BottomPanel.Deinitialize();
                BottomPanel.ContentManager.UnloadHierarchy();
            }

            return base.HandleEvent(e);
        }

        /// <summary>
        /// Unrecognised strings fall through and do nothing. The show/enable commands also raise
        /// the enable cheat-area event, and the hide/disable commands raise the disable one.
        /// "spinStop" and "spinStart" only toggle the spin button item and do not stop or start a
        /// spin.
        /// </summary>
        private void BottomPanelManager(string isLock)
        {
            switch (isLock)
            {
                case "enableBP":
                    _machinesEventAggregator.EnableBottomPanel.Raise();
                    _machinesEventAggregator.EnableChaetArea.Raise();
                    break;
                case "disableBP":
                    _machinesEventAggregator.DisableBottomPanel.Raise();
                    _machinesEventAggregator.DisableCheatArea.Raise();
                    break;
                case "spinStop":
                    SpinStopPresenter.Item.Disable();
                    break;
                case "spinStart":
                    SpinStopPresenter.Item.Enable();
                    break;
                case "spinRaise":
                    _machinesEventAggregator.Spin.Raise();
                    break;
                case "stopRaise":
                    _machinesEventAggregator.Stop.Raise();
                    break;
                case "enableSkip":
                {
                    GameEnvironment.SlotEventDispatcher.Dispatch(new EnableSkipEvent());
                    break;
                }
                case "disableSkip":
                {
                    GameEnvironment.SlotEventDispatcher.Dispatch(new DisableSkipEvent());
                    break;
                }
                case "showDelayedPopup":
                    GameEnvironment.SlotEventDispatcher.Dispatch(new ShowPopupInCustomOrderEvent());
                    break;
                case "showBP":
                    _machinesEventAggregator.ShowBottomPanel.Raise();
                    _machinesEventAggregator.EnableChaetArea.Raise();
                    break;
                case "hideBP":
                    _machinesEventAggregator.HideBottomPanel.Raise();
                    _machinesEventAggregator.DisableCheatArea.Raise();
                    break;
            }
        }

        /// <summary>
        /// Non-animated, non-additional wins set a recovery total. Additional wins are added
        /// whatever Animate says. Animated non-additional wins replace the total. For example, an
        /// additional win of 50 calls AddTotalWin(50).
        /// </summary>
        protected virtual void SetTotalWin(WinAmountEvent winEvent)
        {
            if (!winEvent.Animate && !winEvent.IsAdditional)
            {
                ShowTotalWinInfo.SetRecoveryTotalWin(winEvent.WinAmount);
                return;
            }

            if (winEvent.IsAdditional)
            {
                ShowTotalWinInfo.AddTotalWin(winEvent.WinAmount);
            }
            else
            {
                ShowTotalWinInfo.SetTotalWin(winEvent.WinAmount);
            }
        }

        public bool IsBehaviorSupported<TSceneBehavior>() where TSceneBehavior : ISceneBehavior
        {
            return BottomPanel.IsBehaviorSupported<TSceneBehavior>();
        }

        /// <summary>
        /// The panel both attaches the behaviour and takes ownership of it.
        /// </summary>
        public void AttachBehavior(ISceneBehavior behavior)
        {
            BottomPanel.AttachBehavior(behavior);
            BottomPanel.AddOwnership(behavior);
        }

        private void FreeSpinRecoveryOnParamedEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            // On recovery the total win is set to the accumulated free-spin win from the response,
            // with false as the second argument.
            ShowTotalWinInfo.SetRecoveryTotalWin(current.AllWins.FreeSpinAccumulatedWinAmount, false);
        }

        private void HandleBottomPanelPlaceHolderContent(UIControlV3 content)
        {
            // Placement and the "added" announcement happen only when the panel exists.
            if (BottomPanel != null)
            {
                BottomPanel.PlaceContent(content);
                EventBusPublisher.PublishSimple("BRITEVEX.Machines:BottomPanel", "BottomPanelPlaceHolderContentAdded");
            }
        }

        public virtual void InitData(Dictionary<string, object> data)
        {
            // Dictionaries with zero or one entry are ignored completely. For example, one holding
            // only "CustomSpinStop" leaves the spin button, lock manager and factory unchanged.
            if (data == null || data.Count <= 1)
            {
                return;
            }

            // A missing key sets the flag to false, overwriting any earlier value.
            _customSpinStop = data.ContainsKey("CustomSpinStop") && Convert.ToBoolean(data["CustomSpinStop"]);

            if (data.ContainsKey("useLockControlManager"))
            {
                UseLockControlManager = Convert.ToBoolean(data["useLockControlManager"]);
            }

            // Any dictionary that gets this far installs the multiplier factory, which
            // CreatePresenterFactory then keeps. A missing "waysCount" becomes 0, and a missing
            // "isAutoSpin" becomes false. Convert.ToInt16 throws for values outside the short
            // range.
            PresenterFactory = new MultiplierFaceliftBottomPanelPresenterFactory(data.ContainsKey("waysCount") ? Convert.ToInt16(data["waysCount"]) : (short) 0, data,
                data.ContainsKey("isAutoSpin") && Convert.ToBoolean(data["isAutoSpin"]));
        }

        public IEventBusPublisher GetPublisher()
        {
            return EventBusPublisher;
        }
    }
}
