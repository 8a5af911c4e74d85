/*
 * Shows a blocked-request notice when the event bus reports a blocked request. On start the
 * controller subscribes to two bus events, and on stop it disposes those subscriptions. A
 * blocked-request error logs an analytics event, then shows a popup with a support ID and one OK
 * button. The popup is shown again while it ends cancelled or with Yes, unless the controller is
 * stopping. When the loop ends, the handler disposes the popup and bubbles a ResetEvent. The
 * current popup is kept in a field so a canvas-added event, a view-context change or disposal can
 * close or dispose it from outside the loop.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Core;
using Core.Controllers.Infra.Events;
using EventBus;
using EventBus.Extensions;
using Evtero.Ext;
using Evtero.Threading;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.EventStreaming.Events;
using BRITEVEX.CommonViews.Popups;
using SM.Network.RequestConveyors;
using BRITEVEX.Shared.Navigation.Events;
using BRITEVEX.TextResources;

namespace BRITEVEX.Arena.Maintenance
{
    using BlockedRequestErrorDto = BRITEVEX.Arena.Login.Maintenance.BlockedRequestErrorDto;

    public class BlockedRequestController : UIControllerBase
    {
        private readonly IEventBusService _eventBus;
        private readonly RenvatraAnalytics _renvatraAnalytics;
        private readonly List<IDisposable> _subscriptions = new List<IDisposable>();
        private BlockedRequestNotificationPopup _blockedRequestNotificationPopup;

        public BlockedRequestController(IEventBusService eventBus, UIFactory uiFactory,
            IAnonimusOverlayFactory overlayFactory, RenvatraAnalytics renvatraAnalytics)
            : base(uiFactory, overlayFactory)
        {
            _eventBus = eventBus;
            _renvatraAnalytics = renvatraAnalytics;
        }

        public async Task ShowPopup(BlockedRequestErrorDto obj)
        {
            OperationResult<GenericPopupResult> result;
            // The popup is shown again when its result is cancelled or Yes and no stop has been
            // requested. Any other result, or a stop request, ends the loop.
            do
            {
                var loc = ViewContext;
                // Holding the view-context lock across the whole Show await keeps the popup from
                // showing alongside other views that take the same lock. The default token means
                // waiting for the lock cannot be cancelled.
                using (var viewContext = await loc.Lock(default(CancellationToken)))
                {
                    // Each pass creates a new popup and stores it in the field, so ClosePopup
                    // reaches the one now on screen. The using block disposes that popup at the
                    // end of the pass.
                    using (var popup = _blockedRequestNotificationPopup = UIFactory.CreateAndInitialize<BlockedRequestNotificationPopup>()
                        .WithSupportId(obj.SupportId)
                        .WithOneButton(AppResources.Popups_btnName_Ok))
                    {
                        await SwitchContext.To(_blockedRequestNotificationPopup.Game.GameThreadEnvironment, false);

                        // If the controller is no longer alive after the context switch, the
                        // method returns before showing anything.
                        if (!IsControllerAlive)
                            return;

                        result = await viewContext.Show(_blockedRequestNotificationPopup, StopToken);
                    }
                }
            } while ((result.IsCancelled || result.Result == GenericPopupResult.Yes) && !StopToken.IsCancellationRequested);
        }

        public override bool HasFastInitialization { get; } = true;

        protected override void OnInitialize()
        {
        }

        protected override void OnStart()
        {
            _subscriptions.Add(_eventBus.Subscribe<BlockedRequestErrorDto>("SM.Arena", "BlockedRequestError",
                BlockedRequestErrorReceived));

            _subscriptions.Add(_eventBus.SubscribeSimple("SM.Arena", "FaceliftArenaCanvasAdded",
                ClosePopup));
        }

        /// <summary>
        /// The handler is async void, so the event bus does not wait for the popup loop. The steps
        /// after ShowPopup also run when ShowPopup returned early because the controller was no
        /// longer alive.
        /// </summary>
        private async void BlockedRequestErrorReceived(BlockedRequestErrorDto obj)
        {
            _renvatraAnalytics.LogEvent(ES.Event("WAF_BLOCK"));
            await ShowPopup(obj);
            _blockedRequestNotificationPopup.DisposeIfNotNull();
            DispatchBubblingEvent(new ResetEvent());
        }

        protected override void OnStop()
        {
            _subscriptions.DisposeAll();
        }

        protected override void OnDispose()
        {
            _blockedRequestNotificationPopup.DisposeIfNotNull();
        }

        protected override void OnViewContextChanged(IViewContext viewContext)
        {
            base.OnViewContextChanged(viewContext);
            // A popup left over from the old view context is closed. While the loop is running, a
            // cancelled result makes it show the popup again.
            ClosePopup();
        }

        private void ClosePopup()
        {
            _blockedRequestNotificationPopup?.CloseWithResult();
        }
    }
}
