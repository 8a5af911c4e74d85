/*
 * A slim arena component that, on start, listens for the SM.Saga SagaScreenClosed event and adds a
 * collectibles notify controller shown as the main banner. When the saga screen closes it raises
 * ComponentCompleted, which SlimArenaController handles by navigating back to the lobby. The
 * subscription is taken in OnStart and released in OnStop, so the event is handled only while the
 * component is started.
 */
using System;
using System.Threading;
using Evtero.Ext;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Logging;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Contracts.Arena;
using BRITEVEX.SlotoCards.Controller;
using XLog;
using static EventBus.Extensions.EventBusServiceExtensions;

namespace BRITEVEX.Arena.Arena.SlimArena.Components
{
    public class SagaArenaComponent : UIControllerBase, ISlimArenaComponent
    {
        #region Log

        private static readonly Logger Log = LogManager.Default.GetLogger("SagaArenaComponent");
        
        #endregion

        private readonly EventBus.IEventBusSubscriber _subscriber;
        private readonly IControllerFactory _controllerContext;
        private IDisposable _subscription;

        /// <summary>
        /// Events start with empty handlers so Invoke needs no null check; OnClose, OnHideUi and
        /// OnShowUi are never raised in this class.
        /// </summary>
        public event Action ComponentCompleted = () => { };
        
        public event Action<CancellationTokenSource> OnClose = a => { };
        public event Action OnHideUi = () => { };
        public event Action OnShowUi = () => { };

        public SagaArenaComponent(IUIFactory uiFactory, IOverlayFactory overlayFactory,
            EventBus.IEventBusSubscriber subscriber, IControllerFactory controllerContext) : base(uiFactory, overlayFactory)
        {
            _subscriber = subscriber;
            _controllerContext = controllerContext;
        }

        #region Properties

        public ControllerBase Controller => this;
        public CancellationToken ArenaStopToken { get; set; }
        public ArenaDestination ArenaDestination { get; set; }
        public ICanvasProvider Provider { get; set; }

        #endregion

        protected override void OnInitialize()
        {
        }
        
        private void InitCollectibles()
        {
            Log.Debug(LogCategory.Init | LogCategory.Application, "Init collectibles");
            // Built with this component's ViewContext, which the host must set before start, then
            // registered as a child through AddController.
            var collectibleProgressViewController =
                _controllerContext
                    .CreateEx<CollectiblesNotifyController>
                        (new CollectiblesNotifyController.Parameters {ViewType = ViewTypeToShow.MainBanner})
                    .WithContext(ViewContext)
                    .Build();

            AddController(collectibleProgressViewController);
        }
        
        protected override void OnStart()
        {
            _subscription = _subscriber.SubscribeSimple("SM.Saga", "SagaScreenClosed", OnSagaScreenClosed);
            InitCollectibles();
        }

        private void OnSagaScreenClosed()
        {
            ComponentCompleted.Invoke();
        }

        protected override void OnStop()
        {
            // DisposeIfNotNull tolerates a stop without a prior start, when _subscription is still
            // null.
            _subscription.DisposeIfNotNull();
        }

        protected override void OnDispose()
        {
        }
    }
}
