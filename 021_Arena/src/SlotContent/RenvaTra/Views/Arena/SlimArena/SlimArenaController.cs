/*
 * Hosts the slim arena: it sets up a view context, touch hook and canvases from an arena canvas
 * provider, shows a facelift top panel with a back button, and initializes every injected
 * ISlimArenaComponent as a child controller. The result is reported once through CompleteTask: the
 * back button or any component completing yields an OpenRoomResult for the basic room, and a
 * SwitchGame event yields an OpenGameResult. OnInitialize must run before OnStart, since the top
 * panel and components use the ViewContext and touch hook it creates. OnStop detaches handlers and
 * the snapshot node, and OnDispose releases the rest.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EventBus;
using EventBus.Extensions;
using Evtero.Ext;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.GameState;
using SYDENOR.Common.Logging;
using SYDENOR.Common.UI.Controls;
using SYDENOR.Common.UI.ViewContext;
using SYDENOR.Common.View;
using BRITEVEX.Arena.Arena.Arena;
using BRITEVEX.Arena.Arena.Arena.Facelift;
using BRITEVEX.Arena.Panels;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.CommonViews.Items;
using BRITEVEX.Contracts.Arena;
using BRITEVEX.Games.API.Events;
using BRITEVEX.Orchestrator.Registration;

namespace BRITEVEX.Arena.Arena.SlimArena
{
    using ArenaDestination = BRITEVEX.Contracts.Arena.ArenaDestination;
    using SnapshotBackNode = Evtero.Scene.V3.SnapshotBackNode;
    using ArenaRoom = BRITEVEX.Arena.Arena.Arena.ArenaRoom;

    public sealed class SlimArenaController : UIControllerBase
    {
        #region Log

        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("SlimArenaController");

        #endregion

        #region Fields

        private readonly List<IDisposable> _eventSubscriptions = new List<IDisposable>();
        /// <summary>
        /// Only the first result sticks; later completions are ignored because Complete uses
        /// TrySetResult.
        /// </summary>
        private readonly TaskCompletionSource<ArenaControllerResults.ResultBase> _completeSource 
            = new TaskCompletionSource<ArenaControllerResults.ResultBase>();
        /// <summary>
        /// Created from the game in the constructor and disposed in OnDispose; it supplies the
        /// snapshot back node and the background and top UI canvases.
        /// </summary>
        private readonly ArenaCanvasProvider _provider;

        private SnapshotBackNode _snapshotBack;
        private TouchHook _arenaTouchHook;

        private readonly IControllerFactory _controllerContext;
        private readonly ViewContext.Factory _viewContextFactory;
        private readonly IEventBusService _eventBusService;
        private readonly TouchHook.Factory _touchHookFactory;
        private readonly IEnumerable<ISlimArenaComponent> _components;
        private readonly ModulesOrchestrator _orchestrator;
        private FaceliftTopPanelController _topPanelController;

        #endregion

        #region Properties
        
        public ArenaDestination ArenaDestination { get; set; }

        public Task<ArenaControllerResults.ResultBase> CompleteTask => _completeSource.Task;

        #endregion

        #region Ctor

        public SlimArenaController(IControllerFactory controllerContext,
            UIFactory uiFactory,
            IOverlayFactory overlayFactory,
            Evtero.Game game,
            ViewContext.Factory viewContextFactory,
            IEventBusService eventBusService,
            TouchHook.Factory touchHookFactory,
            IEnumerable<ISlimArenaComponent> components,
            ModulesOrchestrator orchestrator,
            ArenaCanvasProvider.Factory canvasProviderFactory)
            : base(uiFactory, overlayFactory)
        {
            _controllerContext = controllerContext;
            _viewContextFactory = viewContextFactory;
            _eventBusService = eventBusService;
            _touchHookFactory = touchHookFactory;
            _components = components;
            _orchestrator = orchestrator;
            _provider = canvasProviderFactory(game);
        }

        #endregion

        #region Init

        protected override void OnInitialize()
        {
            // Registers this controller under the ArenaController tag; OnDispose removes it with
            // UnbindFromTag.
            _orchestrator.BindControllerToTag(this, "ArenaController");
            _snapshotBack = _provider.SnapshotBack;
            var backgroundCanvas = _provider.GetCanvas(CanvasType.Background);
            
            // The view context is rooted at the same snapshot node that OnStart adds to this
            // controller's Canvas and OnStop removes.
            ViewContext = _viewContextFactory(_provider.SnapshotBack, "SlimArena");
            _arenaTouchHook = _touchHookFactory("ArenaTouchHook", backgroundCanvas);
            
            PropertyHolder.Set(typeof(TouchHook), _arenaTouchHook);

            // The SwitchGame subscription lives from initialize to dispose, unlike the back and
            // completion handlers, which Unsubscribe drops on stop.
            _eventSubscriptions.Add(_eventBusService.Subscribe<SwitchGameEvent>
                ("SM.Shared:Games", "SwitchGame", OnSwitchGame));
        }

        protected override void OnStart()
        {
            // The top panel is set up before the components, and both before the snapshot node is
            // attached to the canvas.
            InitTopPanel();
            InitializeComponents();
            
            Canvas.AddChild(_snapshotBack);
        }

        #endregion

        #region Dispose

        protected override void OnStop()
        {
            // Announces the stop on the event bus before the handlers are removed.
            _eventBusService.PublishSimple("SM.Arena", "FaceliftArenaStopped");
            Unsubscribe();
            Canvas.RemoveChild(_snapshotBack);
        }

        protected override void OnDispose()
        {
            _orchestrator.UnbindFromTag("ArenaController");
            // Assumes OnInitialize ran, since the touch hook is created only there.
            _arenaTouchHook.Dispose();
            _eventSubscriptions.DisposeAll();
            
            _provider.Dispose();
            ViewContext.Dispose();
        }

        #endregion

        private void InitTopPanel()
        {
            Log.Debug(LogCategory.Init | LogCategory.Application, "Init facelift top panel");

            _topPanelController = _controllerContext
                    .CreateEx<FaceliftTopPanelController>()
                    .Set(c => c.PanelApplicationState = ApplicationState.None)
                    .Build();
            _topPanelController.SetTouchHook(_arenaTouchHook);
            _topPanelController.SetViewContext(ViewContext);
            _topPanelController.SetCanvas(_provider.GetCanvas(CanvasType.TopUi));
            _topPanelController.NavigatedFrom = ArenaNavigationSource.Game;
            
            _topPanelController.ShowBackButton();
            // Pressing back completes the arena with the basic-room result; Unsubscribe removes
            // this handler again.
            _topPanelController.BackAction += NavigateToLobby;

            AddController(_topPanelController);
            
            var topButtonPromotionsController = _controllerContext
                .CreateEx<Panels.Promotion.Top.TopPanelAllPromotionsController>()
                .WithContext(ViewContext)
                .Set(c => c.PanelApplicationState = ApplicationState.None)
                .Set(c => c.NavigatedFrom = ArenaNavigationSource.Game)
                .Build();
            
            // The promotions controller becomes a child of the top panel, not of this controller.
            _topPanelController.AddController(topButtonPromotionsController);
        }

        private void InitializeComponents()
        {
            foreach (var component in _components)
            {
                // Initialize runs after the view context, destination and stop token are set but
                // before Provider is assigned, so a component's OnInitialize cannot rely on
                // Provider.
                component.Controller.SetViewContext(ViewContext);
                component.ArenaDestination = ArenaDestination;
                component.ArenaStopToken = StopToken;
                component.Controller.Initialize();
                component.Provider = _provider;
                component.ComponentCompleted += OnComponentCompleted;
                
                AddController(component.Controller);
            }
        }

        private void OnComponentCompleted()
        {
            NavigateToLobby();
        }

        private void OnSwitchGame(SwitchGameEvent e)
        {
            // Switching game ends the arena with an open-game result carrying the event and the
            // basic room.
            Complete(new ArenaControllerResults.OpenGameResult(this, e, ArenaRoom.Basic));
        }

        private void NavigateToLobby()
        {
            Complete(new ArenaControllerResults.OpenRoomResult(this, ArenaRoom.Basic));
        }
        
        private void Complete(ArenaControllerResults.ResultBase result)
        {
            _completeSource.TrySetResult(result);
        }
        
        private void Unsubscribe()
        {
            // Uses _topPanelController, which is set only in OnStart, so Unsubscribe assumes the
            // controller was started.
            _topPanelController.BackAction -= NavigateToLobby;

            foreach (var component in _components)
            {
                component.ComponentCompleted -= OnComponentCompleted;
            }
        }

    }
}
