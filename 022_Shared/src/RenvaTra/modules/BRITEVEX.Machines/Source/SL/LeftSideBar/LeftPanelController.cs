/*
 * Hosts the left side panels of a slot screen and keeps at most one of them shown. On initialize
 * it binds to the orchestrator, subscribes to bus events and publishes a request whose callbacks
 * let providers register panel types and hand in content. Each added panel is placed on the
 * canvas, hidden and reported to the priority organizer, which raises ShowPanel when the
 * top-priority panel is ready. Panels toggle their own active state, tracked in a bit mask,
 * alongside the opened type and two hide flags. Width changes of the opened panel are forwarded
 * through OnPanelWidthChanged, where 0 means nothing is shown.
 */
using Evtero.Scene.V3.Extensions;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.EventStreaming.Events;
using BRITEVEX.LeftSideBar.Gameplay;
using System;
using System.Threading.Tasks;
using Core.Utils;
using EventBus;
using EventBus.Extensions;
using BRITEVEX.Orchestrator.Registration;
using XLog;
using Events = BRITEVEX.Analytics.EventStreaming.Events;

namespace BRITEVEX.LeftSideBar
{
    public class LeftPanelController : UIControllerBase
    {
        /// <summary>
        /// Same string as the topic in LeftPanelPriorityOrganizer, so both classes publish and
        /// listen on one channel.
        /// </summary>
        private const string TopicName = "BRITEVEX.Machines:LeftSidePanel";
        /// <summary>
        /// Tag under which this controller is bound to the orchestrator on initialize and unbound
        /// on dispose.
        /// </summary>
        private const string ModuleName = "LeftPanelController";

        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(LeftPanelController));

        private readonly LeftSidePanelsModel _panelsModel;

        private readonly int _gameId;
        private readonly long _contestId;

        private readonly LeftPanelPriorityOrganizer _leftPanelPriorityOrganizer;
        private readonly ModulesOrchestrator _orchestrator;
        private readonly IEventBusService _busService;
        private readonly RenvatraAnalytics _analytics;
        private readonly Evtero.Threading.IThreadEnvironment _threadEnvironment;

        public event Action<float> OnPanelWidthChanged = a => { };

        /// <summary>
        /// Bit mask of the LeftPanelType flags of active panels; bits are set with |= and cleared
        /// with ^= only after IsPanelActive confirms they are set, so the XOR never turns a bit on.
        /// </summary>
        private LeftPanelType _activePanels;
        /// <summary>
        /// Set by CollapsePanel and cleared by RestorePanel; while it is true, ActivatePanel and
        /// DeactivatePanel do not open another panel.
        /// </summary>
        private bool _isPanelCollapsed;
        /// <summary>
        /// Type of the panel last shown through ShowPanel, or None; RestorePanel and OnShowPanel
        /// reopen this type first.
        /// </summary>
        private LeftPanelType _currentOpenedPanelType;
        private CompositeDisposable _busTokens;
        /// <summary>
        /// Set by the LeftPanelHideAllPanel bus event and cleared by LeftPanelShowPanel; while it
        /// is set, ShowLeftPanelByType still hides everything and moves the width handler but shows
        /// nothing and leaves the opened type unchanged.
        /// </summary>
        private bool _mustBeHide;
        /// <summary>
        /// Must be assigned before initialization, because OnInitialize copies its current value
        /// into the published request.
        /// </summary>
        private IViewContext _slotViewContext;

        public LeftPanelController(LeftPanelControllerParameters parameters,
            UIFactory uiFactory, IOverlayFactory overlayFactory,
            LeftSidePanelsModel panelsModel,
            LeftPanelPriorityOrganizer leftPanelLeftPanelPriorityOrganizer,
            ModulesOrchestrator orchestrator,
            IEventBusService busService,
            RenvatraAnalytics analytics,
            Evtero.Threading.IThreadEnvironment threadEnvironment) : base(uiFactory, overlayFactory)
        {
            _gameId = parameters.GameId;
            _contestId = parameters.ContestInfo;

            _panelsModel = panelsModel;
            _leftPanelPriorityOrganizer = leftPanelLeftPanelPriorityOrganizer;
            _orchestrator = orchestrator;
            _busService = busService;
            _analytics = analytics;
            _threadEnvironment = threadEnvironment;
        }

        public IViewContext SlotViewContext
        {
            get => _slotViewContext;
            set => _slotViewContext = value;
        }

        /// <summary>
        /// The organizer handler and the bus subscriptions are attached before the request is
        /// published, so panels handed in during the Publish call can already be registered, added
        /// and shown.
        /// </summary>
        protected override void OnInitialize()
        {
            _orchestrator.BindControllerToTag(this, ModuleName);

            _leftPanelPriorityOrganizer.ShowPanel += ShowLeftPanelByType;

            _busTokens = new CompositeDisposable(
                _busService.Subscribe<LeftPanelType>(TopicName, "LeftPanelTabClicked",
                    ShowLeftPanelByType),
                _busService.SubscribeSimple(TopicName, "LeftPanelHideAllPanel",
                    OnHideAllPanel),
                _busService.SubscribeSimple(TopicName,
                    "LeftPanelShowPanel",
                    OnShowPanel));

            _busService.Publish(TopicName, "GetLeftSidePanelPlaceHolderContent",
                new GetLeftSidePanelRequest(ViewContext, _slotViewContext, RegisterPanel, UnregisterPanel,
                    HandleLeftSidePanelPlaceHolderContent, _gameId, _contestId));
        }

        protected override void OnStart()
        {
        }

        protected override void OnStop()
        {
        }

        /// <summary>
        /// Bus subscriptions are released first so that no bus event arrives mid-teardown. Next,
        /// the width and tab handlers are removed from each panel and its content is detached
        /// before the model is disposed. Finally, providers are told that the placeholder was
        /// released.
        /// </summary>
        protected override void OnDispose()
        {
            _busTokens?.Dispose();

            _leftPanelPriorityOrganizer.ShowPanel -= ShowLeftPanelByType;
            _leftPanelPriorityOrganizer.Dispose();

            _panelsModel.ProcessItems(RemovePanel);
            _panelsModel.Dispose();
            _busService.PublishSimple(TopicName, "LeftSidePanelPlaceHolderContentReleased");
            _orchestrator.UnbindFromTag(ModuleName);
        }

        /// <summary>
        /// Content is detached only when its parent is a ContainerNode; content under any other
        /// parent is left where it is.
        /// </summary>
        private void RemovePanel(ILeftSidePanel panel)
        {
            panel.WidthChanged -= PanelWidthChanged;
            panel.TabClicked -= ShowLeftPanelByType;
            if (panel.Content != null && panel.Content.Parent != null &&  panel.Content.Parent is Evtero.Scene.V3.ContainerNode)
            {
                panel.Content.Parent.RemoveChild(
                    panel.Content,
                    Evtero.Components.ComponentRemoveMode.DontAttach);
            }
        }

        private void HideAllPanels()
        {
            _panelsModel.ProcessItems(p => p.HidePanel());
        }

        /// <summary>
        /// Hides every panel but keeps _currentOpenedPanelType, so RestorePanel can reopen the same
        /// panel.
        /// </summary>
        public void CollapsePanel()
        {
            _isPanelCollapsed = true;
            HideAllPanels();
        }

        /// <summary>
        /// Example: if the bar was collapsed while panel A was open, A is shown again; if nothing
        /// was open, the top-priority ready panel is shown instead. With no active panels, nothing
        /// is shown.
        /// </summary>
        public void RestorePanel()
        {
            _isPanelCollapsed = false;

            if (_activePanels != LeftPanelType.None)
            {
                ShowLeftPanelByType(_currentOpenedPanelType != LeftPanelType.None
                    ? _currentOpenedPanelType
                    : _leftPanelPriorityOrganizer.TopPriorityReadyPanel);
            }
        }

        private void RegisterPanel(LeftPanelType panel)
        {
            _leftPanelPriorityOrganizer.PanelRegistered(panel);
        }

        /// <summary>
        /// Callback passed out in the request: the content is added to this controller's canvas and
        /// gets its event handlers, then AddPanel keeps it hidden until the organizer or a tab
        /// click shows it.
        /// </summary>
        private void HandleLeftSidePanelPlaceHolderContent(ILeftSidePanel panel)
        {
            Log.Info($"Content handled. Type - {panel.PanelType}", null);
            Canvas.AddChild(panel.Content);

            SubscribeForEvents(panel);

            AddPanel(panel);
        }

        private void UnregisterPanel(LeftPanelType panel)
        {
            _leftPanelPriorityOrganizer.PanelRemoved(panel);
        }

        private void SubscribeForEvents(ILeftSidePanel panel)
        {
            panel.TabClicked += ShowLeftPanelByType;
            panel.Activated += () => ActivatePanel(panel.PanelType);
            panel.Deactivated += () => DeactivatePanel(panel.PanelType);
            panel.ShowMeRequested += showMeModel => ShowMeRequested(panel,showMeModel);
        }

        /// <summary>
        /// Lets a panel bring itself forward while PanelTask runs. Example: B is open and A asks,
        /// so A is shown and the task runs. Afterwards B is shown again if SwitchBack is set, its
        /// token is not cancelled and the controller is still alive. The method returns at once
        /// when the opened panel is the blocked type.
        /// </summary>
        private async Task ShowMeRequested(ILeftSidePanel panel,ShowMeModel showMeModel)
        {
            if (showMeModel.BlockedPanelType ==_currentOpenedPanelType)
            {
                return;
            }

            bool isOtherPanelType = panel.PanelType != _currentOpenedPanelType;
            LeftPanelType previousPanelType = _currentOpenedPanelType;

            // A minimized panel of the already opened type is shown again too, but
            // isOtherPanelType stays false, so there is no switch back afterwards.
            if (isOtherPanelType || panel.IsMinimized)
            {
                ShowLeftPanelByType(panel.PanelType);
            }

            showMeModel.PanelShownAction.Invoke();
            await showMeModel.PanelTask.Invoke();

            if (showMeModel.SwitchBack && !showMeModel.SwitchBackToken.IsCancellationRequested && isOtherPanelType && IsControllerAlive)
            {
                ShowLeftPanelByType(previousPanelType);
            }
        }

        /// <summary>
        /// Hides the panel, and every panel hides its button for this type; if the type was active,
        /// its bit is cleared and the organizer is told it is gone. If it was the opened panel, the
        /// next ready panel by priority takes over. When the bar is collapsed or no panel stays
        /// active, the opened type becomes None and the width is reported as 0.
        /// </summary>
        private void DeactivatePanel(LeftPanelType panelType)
        {
            if (_panelsModel.TryGet(panelType, out var panel))
            {
                _panelsModel.ProcessItems(p => p.HideButton(panel.PanelType));
                panel.HidePanel();

                if (IsPanelActive(panel.PanelType))
                {
                    _activePanels ^= panel.PanelType;
                    _leftPanelPriorityOrganizer.PanelRemoved(panelType);
                }

                if (_currentOpenedPanelType == panelType)
                {
                    if (!_isPanelCollapsed && _activePanels != LeftPanelType.None)
                    {
                        ShowLeftPanelByType(_leftPanelPriorityOrganizer.TopPriorityReadyPanel);
                    }
                    else
                    {
                        _currentOpenedPanelType = LeftPanelType.None;
                        OnPanelWidthChanged.Invoke(0);
                    }
                }
            }
        }

        private bool IsPanelActive(LeftPanelType panelType)
        {
            return (_activePanels & panelType) == panelType;
        }

        /// <summary>
        /// Marks the panel active and shows its button everywhere, but opens it only when nothing
        /// else is open, the bar is not collapsed and it is not hidden by the bus event.
        /// </summary>
        private void ActivatePanel(LeftPanelType panelType)
        {
            if (_panelsModel.TryGet(panelType, out var panel))
            {
                _panelsModel.ProcessItems(p => p.ShowButton(panel.PanelType));

                if (!IsPanelActive(panel.PanelType))
                {
                    _activePanels |= panel.PanelType;
                }

                if (!_isPanelCollapsed && !_mustBeHide && _currentOpenedPanelType == LeftPanelType.None)
                {
                    ShowPanel(panel);
                }
            }
        }

        /// <summary>
        /// The width handler is moved rather than added: it is removed from every panel and
        /// attached only to the target, so exactly one panel drives OnPanelWidthChanged. An unknown
        /// or inactive type is only logged, and in that case no panel reports width changes
        /// afterwards.
        /// </summary>
        private void ShowLeftPanelByType(LeftPanelType type)
        {
            _panelsModel.ProcessItems(p => p.WidthChanged -= PanelWidthChanged);
            if (_panelsModel.TryGet(type, out var panel) && IsPanelActive(type))
            {
                HideAllPanels();
                panel.WidthChanged += PanelWidthChanged;
                if (_mustBeHide)
                {
                    return;
                }
                
                ShowPanel(panel);
            }
            else
            {
                Log.Error($"Panel is null. Panel Type - {type}", null);
            }
        }

        private void PanelWidthChanged(float amount)
        {
            OnPanelWidthChanged.Invoke(amount);
        }

        /// <summary>
        /// The active bit is set and the panel is stored before the organizer is notified, because
        /// PanelAdded can raise ShowPanel at once, and ShowLeftPanelByType needs the panel in the
        /// model with its bit set.
        /// </summary>
        private void AddPanel(ILeftSidePanel panel)
        {
            _activePanels |= panel.PanelType;

            _panelsModel.Add(panel);
            panel.HidePanel();
            _leftPanelPriorityOrganizer.PanelAdded(panel.PanelType);
        }

        /// <summary>
        /// The analytics event is logged before _currentOpenedPanelType is updated, so it records
        /// both the previous type and the new one; then the panel's Offset is reported as the
        /// width.
        /// </summary>
        private void ShowPanel(ILeftSidePanel panel)
        {
            _analytics.LogEvent(_analytics
                .CreateEventBuilder(ES.LeftPanelSwitchedEvent(_currentOpenedPanelType.ToString(),
                    panel.PanelType.ToString()))
                .ApplyFunnel("left_side_panels")
                .Build());

            panel.ShowPanel();
            _currentOpenedPanelType = panel.PanelType;
            OnPanelWidthChanged.Invoke(panel.Offset);
        }

        /// <summary>
        /// Load and Unload only publish on the topic; the listeners on that topic do the actual
        /// work.
        /// </summary>
        public void Load()
        {
            _busService.PublishSimple(TopicName, "Load");
        }

        public void Unload()
        {
            _busService.PublishSimple(TopicName, "Unload");
        }
        
        /// <summary>
        /// Reports width 0 and hides every panel but keeps _currentOpenedPanelType, so OnShowPanel
        /// can reopen it; then it confirms the hide on the bus.
        /// </summary>
        private void OnHideAllPanel()
        {
            _mustBeHide = true;
            OnPanelWidthChanged.Invoke(0);
            HideAllPanels();
            _busService.PublishSimple(TopicName, "LeftPanelHiddenByEvent");
        }

        /// <summary>
        /// Reopens the last opened panel, otherwise the top-priority ready one; if neither exists,
        /// nothing is shown.
        /// </summary>
        private void OnShowPanel()
        {
            _mustBeHide = false;
            if (_currentOpenedPanelType != LeftPanelType.None)
            {
                ShowLeftPanelByType(_currentOpenedPanelType);
            }
            else
            {
                var topPriorityPanel = _leftPanelPriorityOrganizer.TopPriorityReadyPanel;
                if (topPriorityPanel != LeftPanelType.None)
                {
                    ShowLeftPanelByType(topPriorityPanel);
                }
            }
        }
    }
}
