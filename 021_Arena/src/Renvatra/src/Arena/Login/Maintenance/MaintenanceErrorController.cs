/*
 * Shows a reconnect-maintenance popup when a maintenance error is signalled, and exposes the
 * popup's closing as a task on the waiter. On start, it registers ShowMaintenanceErrorPopup as the
 * waiter's maintenance callback. Each call, unless a popup is already up, does the following in
 * order: publishes a fresh task on the waiter, builds the popup with a wait time from dynamic
 * config, switches to the game thread, and shows the popup. It then disposes the popup, completes
 * the task and clears the active flag.
 */
using System;
using DynamicConfig;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.Views;
using BRITEVEX.CommonViews.Popups;
using SM.Network.RequestConveyors;
using SYDENOR.Common.View;
using Evtero.Threading;
using System.Threading.Tasks;

namespace BRITEVEX.Arena.Login.Maintenance
{
    public class MaintenanceErrorController : UIControllerBase
    {
        private readonly IDynamicConfig _dynamicConfig;
        private readonly MaintenanceErrorHandlerWaiter _maintenanceErrorHandlerWaiter;
        private AppReconnectMaintenancePopup _appReconnectMaintenancePopup;
        private bool _isPopupActive;

        public MaintenanceErrorController(UIFactory uiFactory, IAnonimusOverlayFactory overlayFactory,
            IDynamicConfig dynamicConfig, MaintenanceErrorHandlerWaiter maintenanceErrorHandlerWaiter) : base(uiFactory, overlayFactory)
        {
            _dynamicConfig = dynamicConfig;
            _maintenanceErrorHandlerWaiter = maintenanceErrorHandlerWaiter;
        }
        
        public async void ShowMaintenanceErrorPopup()
        {
            // While a popup is up, further calls return at once, so repeated errors share one
            // popup and one Waiter task.
            if (!_isPopupActive)
            {
                _isPopupActive = true;
                var tcs = new TaskCompletionSource<bool>();
                // The task is published before anything is shown, so code awaiting the waiter
                // blocks until the popup has been dismissed.
                _maintenanceErrorHandlerWaiter.Waiter = tcs.Task;
                _appReconnectMaintenancePopup = UIFactory
                    .CreateAndInitialize<AppReconnectMaintenancePopup>()
                    .WithWaitTime(_dynamicConfig.Get<int>("maintenance:reconnect_wait_time_ms"));
                await SwitchContext.To(_appReconnectMaintenancePopup.Game.GameThreadEnvironment, false);
                // After each await, the method returns early if the controller has been stopped or
                // disposed meanwhile.
                if (!IsControllerAlive)
                    return;
                await ViewContext.Show(_appReconnectMaintenancePopup, StopToken);
                if (!IsControllerAlive)
                    return;
                _appReconnectMaintenancePopup.Dispose();
                tcs.TrySetResult(true);
                _isPopupActive = false;
                tcs = null;
            }
        }

        protected override void OnInitialize()
        {

        }

        protected override void OnStart()
        {
            _maintenanceErrorHandlerWaiter.OnMaintenanceError = ShowMaintenanceErrorPopup;
        }

        protected override void OnStop()
        {

        }

        protected override void OnDispose()
        {
            _appReconnectMaintenancePopup?.Dispose();
        }

    }
}
