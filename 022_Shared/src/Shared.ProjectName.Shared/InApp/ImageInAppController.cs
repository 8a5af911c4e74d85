/*
 * Shows an image in-app popup that the caller has already created, and reports how it was closed.
 * The caller must pass the message, image stream and popup to SetData before start. OnStart
 * initialises the popup from the stream and logs an impression only if that succeeds. It then
 * shows the popup through the overlay factory while the expiration monitor's timer ticks are
 * forwarded to it. The controller owns the popup: failed starts dispose it, and OnDispose
 * unsubscribes the popup from the monitor and disposes it.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Core;
using Core.Utils;
using ContentSystem.UI;
using Evtero.Ext;
using Evtero.Scene.V3.Nodes;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Logging;
using SYDENOR.Common.View;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.Events;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.Bundles.API;
using BRITEVEX.Bundles.API.Model;
using SM.HeroGameCore.Api;
using BRITEVEX.InApp.API.Analytics;
using BRITEVEX.InApp.API.Factory;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.InApp.API.Services;
using BRITEVEX.InApp.API.View;
using BRITEVEX.Orchestrator.Registration;
using SM.Segmentation.API;
using BRITEVEX.Shared.InApp.Views;
using BRITEVEX.Shared.Services.GameDataProvider;
using BRITEVEX.Shared.UserMessages;
using XLog;

namespace BRITEVEX.Shared.InApp
{
    public class ImageInAppController : SYDENOR.Common.Controllers.Infra.UIControllerWithResultBase<InAppPopupResult>
    {
        private readonly RenvatraAnalytics _analytics;
        private readonly InAppExpirationMonitor _inAppExpirationMonitor;

        private UserMessageModel _inApp;
        private Stream _stream;
        /// <summary>
        /// Assigned only through SetData. It is disposed on the failure paths of OnStart and in
        /// OnDispose.
        /// </summary>
        private InAppImagePopup _popup;
        
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(ImageInAppController));


        public ImageInAppController(IUIFactory uiFactory, IOverlayFactory overlayFactory, RenvatraAnalytics analytics, InAppExpirationMonitor inAppExpirationMonitor) : base(uiFactory, overlayFactory)
        {
            _analytics = analytics;
            _inAppExpirationMonitor = inAppExpirationMonitor;
        }
        
        public void SetData(UserMessageModel inApp, Stream stream, InAppImagePopup popup)
        {
            _inApp = inApp;
            _stream = stream;
            _popup = popup;
        }

        protected override void OnInitialize()
        {
        }

        protected override async void OnStart()
        {
            // Without a popup there is nothing to show, so the controller completes with Close
            // straight away.
            if (_popup == null) {
                Log.Error(LogCategory.Feature, "ImageInAppController: popup is null");
                Complete(InAppPopupResult.Close);
                return;
            }
            // Loads the image stream and message into the popup. A false result means the popup
            // cannot be shown.
            bool successInit = await _popup.SetData(_stream, _inApp);
            // If the controller died during loading, the popup is disposed here because it will
            // never be shown.
            if (!IsControllerAlive)
            {
                _popup.DisposeIfNotNull();
                return;
            }
            
            if (!successInit) {
                Log.Error(LogCategory.Feature, "ImageInAppController: popup wasn't initialized");
                _popup.DisposeIfNotNull();
                Complete(InAppPopupResult.Close);
                return;
            }
            
            // The impression is logged only after the popup initialised successfully.
            _analytics.LogEvent(_analytics.CreateEventBuilder(InAppEvents.InAppImpressionSuccessEvent(_inApp)).ApplyFunnel("transaction").Build());
            
            var showResult = await ShowPopup();
            if (!IsControllerAlive)
            {
                return;
            }
            
            Complete(showResult);
        }
        
        /// <summary>
        /// Keeps the popup subscribed to the expiration timer only while it is on screen. The
        /// Disposable removes the handler on every exit from the using block, including an
        /// exception thrown by the show call.
        /// </summary>
        private async Task<InAppPopupResult> ShowPopup()
        {
            _inAppExpirationMonitor.OnTimerTick += _popup.OnTimerTick;

            using (new Disposable(() =>
                   {
                       _inAppExpirationMonitor.OnTimerTick -= _popup.OnTimerTick;
                   }))
            {
                var showResult =
                    await this.CreateAndShowPopup(OverlayFactory, () => _popup, ViewContext, _inApp.ShowingBehaviour,
                        StopToken);

                // A show result that reports it did not complete is reported as Close.
                return showResult.IsCompleted ? showResult.Result : InAppPopupResult.Close;
            }
        }
        
        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
            // The handler is removed again here. Removing a delegate that is no longer attached
            // leaves the event unchanged, so running this after ShowPopup's own removal does no
            // harm.
            if (_popup != null) {
                _inAppExpirationMonitor.OnTimerTick -= _popup.OnTimerTick;

                _popup.Dispose();
            }
        }
    }
}
