/*
 * Top controller of the ShinyWand module. On initialize it starts the assets caching service and
 * runs the initialization command. Only after that command completes does it attach the
 * communication and expired-activation controllers. While started, it listens for view-context
 * changes and keeps a single child controller: the lobby one in Hub state or the machine one in
 * Game state. Each child is built by the controller factory and bound to the view context current
 * at creation.
 */
using System.Threading.Tasks;
using Autofac;
using Evtero.Ext;
using Evtero.Scene.V3;
using SYDENOR.Common;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.GameState;
using SYDENOR.Common.UI.ContentContainer;
using SYDENOR.Common.UI.ViewContext;
using SYDENOR.Common.View.Communication;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.ShinyWand.Assets.Cache;
using BRITEVEX.ShinyWand.Command;
using BRITEVEX.ShinyWand.Controller.Expired;
using BRITEVEX.ShinyWand.Controller.Main;

namespace BRITEVEX.ShinyWand.Controller
{
    public class ShinyWandRootController : ControllerBase
    {
        private readonly ICommandFactory _commandFactory;
        private readonly IControllerFactory _controllerFactory;
        
        /// <summary>
        /// Supplies the current view context, its application state and the change event that
        /// drives the lobby and machine swap.
        /// </summary>
        private readonly IObservableViewContext _observableViewContext;
        
        private readonly ShinyWandAssetsCachingService _assetsCachingService;
        
        /// <summary>
        /// At most one of these two fields is non-null after each view-context change; both are
        /// null in states other than Hub and Game.
        /// </summary>
        private IControllerBase _lobbyMainController;
        private IControllerBase _machineMainController;
        
        public ShinyWandRootController(ICommandFactory commandFactory,
                                       IControllerFactory controllerFactory, 
                                       IObservableViewContext observableViewContext,
                                       ShinyWandAssetsCachingService assetsCachingService )
        {
            _commandFactory = commandFactory;
            _controllerFactory = controllerFactory;
            _observableViewContext = observableViewContext;
            _assetsCachingService = assetsCachingService;
        }

        protected override void OnInitialize()
        {
            _assetsCachingService.Initialize();   
            // AddControllers runs after the command task completes, under DisposeToken.
            InitShinyWand().Then(AddControllers, DisposeToken);
        }
                
        private Task InitShinyWand()
        {
            return _commandFactory.Get<ShinyWandInitializationCommand>().Execute(DisposeToken);
        }
        
        private void AddControllers()
        {
            AddController<ShinyWandCommunicationController>();
            AddController<ShinyWandExpiredActivationController>();
        }

        protected override void OnStart()
        {
            _observableViewContext.ViewContextChanged += OnViewContextChanged;
        }

        /// <summary>
        /// Always tears down both flow controllers first. For example, Hub to Game removes the
        /// lobby controller and creates a machine controller. A change to any other state leaves
        /// neither in place.
        /// </summary>
        private void OnViewContextChanged()
        {
            DestroyMachineFlowsController();
            DestroyLobbyFlowsController();
            
            if (_observableViewContext.ViewContextApplicationState == ApplicationState.Hub)
            {
                _lobbyMainController = _lobbyMainController ?? AddController<ShinyWandLobbyMainController>();
            }
            else if (_observableViewContext.ViewContextApplicationState == ApplicationState.Game)
            {
                _machineMainController = _machineMainController ?? AddController<ShinyWandMachineMainController>();
            }
        }
        
        /// <summary>
        /// The child receives the view context current at creation time, which is why the flow
        /// controllers are rebuilt on every change.
        /// </summary>
        private T AddController<T>() where T : ControllerBase
        {
            var controller = _controllerFactory.CreateEx<T>().Build();
            controller.SetViewContext(_observableViewContext.ViewContext);
            AddController(controller);
            return controller;
        }

        private void DestroyLobbyFlowsController()
        {
            if (_lobbyMainController != null)
            {
                // Removed and then nulled, so the next Hub change builds a fresh lobby controller.
                RemoveController(_lobbyMainController);
                _lobbyMainController = null;
            }
        }
        
        private void DestroyMachineFlowsController()
        {
            if (_machineMainController != null)
            {
                RemoveController(_machineMainController);
                _machineMainController = null;
            }
        }

        protected override void OnStop()
        {
            // Once stopped, further view-context changes no longer create or remove flow
            // controllers.
            _observableViewContext.ViewContextChanged -= OnViewContextChanged;
        }

        protected override void OnDispose()
        {
        }
    }
}
