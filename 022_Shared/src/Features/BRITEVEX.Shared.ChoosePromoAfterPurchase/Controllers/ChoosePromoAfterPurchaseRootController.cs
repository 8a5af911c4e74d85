/*
 * Attaches the choose-promo controller to the life of a slot machine scene. During initialization
 * it subscribes to the machines activity topic: SceneInitialized builds a
 * ChoosePromoAfterPurchaseController with the scene's view context and adds it as a child, and
 * SceneDeinitialized removes that child again. The subscriptions live until OnDispose, which
 * disposes them all. Start and stop do nothing, so the child controller follows scene events only.
 */
using System;
using System.Collections.Generic;
using EventBus;
using EventBus.Extensions;
using Evtero.Ext;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Logging;
using SYDENOR.Common.UI;
using BRITEVEX.AutofacExtensions.Factories;
using XLog;

namespace BRITEVEX.Shared.ChoosePromoAfterPurchase
{
    public class ChoosePromoAfterPurchaseRootController : ControllerBase
    {
        public ChoosePromoAfterPurchaseRootController(IControllerFactory controllerFactory,
            IEventBusService eventBusService)
        {
            _eventBusService = eventBusService;
            _controllerFactory = controllerFactory;
        }

        protected override void OnInitialize()
        {
            // Both subscriptions are kept in one list so that OnDispose can release them together.
            _subscriptions = new List<IDisposable>
            {
                _eventBusService.Subscribe<IViewContext>("SM.Machines:MachinesActivity", "SceneInitialized", OnSlotInitialized),
                _eventBusService.SubscribeSimple("SM.Machines:MachinesActivity", "SceneDeinitialized", OnSlotDeinitialized),
            };
        }

        protected override void OnStart()
        {
        }

        protected override void OnStop()
        {
        }

        /// <summary>
        /// Disposing the subscriptions stops further scene events from creating or removing the
        /// child controller.
        /// </summary>
        protected override void OnDispose()
        {
            _subscriptions.DisposeAll();
            _subscriptions.Clear();
        }

        /// <summary>
        /// Runs for each SceneInitialized message and uses that scene's view context for the new
        /// controller.
        /// </summary>
        private void OnSlotInitialized(IViewContext viewContext)
        {
            Log.Debug(LogCategory.Application | LogCategory.Init, "Init Choose You promo after purchase");
            _choosePromoAfterPurchaseController = _controllerFactory
                .CreateEx<ChoosePromoAfterPurchaseController>()
                .WithContext(viewContext)
                .Build();

            // Registering it as a child lets the base controller manage it along with the root.
            AddController(_choosePromoAfterPurchaseController);
        }

        /// <summary>
        /// The null check makes a deinitialize without a prior initialize, or a repeated one, do
        /// nothing.
        /// </summary>
        private void OnSlotDeinitialized()
        {
            if (_choosePromoAfterPurchaseController != null)
            {
                RemoveController(_choosePromoAfterPurchaseController);
                // Clearing the field lets the next SceneInitialized start from an empty slot.
                _choosePromoAfterPurchaseController = null;
            }
        }

        private static readonly Logger Log = LogManager.Default.GetLogger("ChoosePromoAfterPurchaseRootController");

        private readonly IEventBusService _eventBusService;
        private ChoosePromoAfterPurchaseController _choosePromoAfterPurchaseController;
        private readonly IControllerFactory _controllerFactory;
        private List<IDisposable> _subscriptions = new List<IDisposable>();
    }
}
