/*
 * Shows an in-app image popup that also displays a coin amount taken from a bundle. SetData must
 * be called first with the message and image stream. OnStart fetches the bundle named by the
 * message's BundleId and reads the coin amount from its SKU unit "0". It then creates a coins
 * container view and builds and initialises the popup. Only after that succeeds does it log an
 * impression and show the popup, with expiration-timer ticks forwarded to it. Every failure along
 * the way ends the controller with Close. The popup is created by this controller and disposed on
 * failure or in OnDispose.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Core;
using Core.Utils;
using ContentSystem.UI;
using Evtero;
using Evtero.Ext;
using Evtero.Scene.V3.Nodes;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Network;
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
using BRITEVEX.SkuHandler.API.Model.Data;
using XLog;

namespace BRITEVEX.Shared.InApp
{
    public class ImageInAppWithBundleController : SYDENOR.Common.Controllers.Infra.UIControllerWithResultBase<InAppPopupResult>
    {
        private readonly Game _game;
        private readonly WebImageLoader _webImageLoader;
        private readonly RenvatraAnalytics _analytics;
        private readonly InAppExpirationMonitor _inAppExpirationMonitor;
        private readonly IBundlesService _bundlesService;
        private readonly IInAppViewFactory _inAppViewFactory;
        private UserMessageModel _inApp;
        private Stream _stream;
        /// <summary>
        /// Null until CreateAndInitPopupBySkyId builds it. OnDispose and the failure paths
        /// therefore have to allow for a null popup.
        /// </summary>
        private InAppImageWithCoinsContainerPopup _popup;
        
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(ImageInAppWithBundleController));

        


        public ImageInAppWithBundleController(IUIFactory uiFactory, IOverlayFactory overlayFactory, Game game, 
            WebImageLoader webImageLoader, RenvatraAnalytics analytics, InAppExpirationMonitor inAppExpirationMonitor,
            IBundlesService bundlesService, IInAppViewFactory inAppViewFactory) : base(uiFactory, overlayFactory)
        {
            _game = game;
            _webImageLoader = webImageLoader;
            _analytics = analytics;
            _inAppExpirationMonitor = inAppExpirationMonitor;
            _bundlesService = bundlesService;
            _inAppViewFactory = inAppViewFactory;
        }

        public void SetData(UserMessageModel inApp, Stream stream)
        {
            _inApp = inApp;
            _stream = stream;
        }
        

        protected override void OnInitialize()
        {
        }
        
        protected override async void OnStart()
        {
            // GetBundle returns BundleModel.Empty both when the bundle cannot be obtained and when
            // the controller died while waiting.
            var bundle = await GetBundle(_inApp.Data.BundleId);
            // A missing bundle and a dead controller both end here with Close.
            if (!IsControllerAlive || bundle == BundleModel.Empty)
            {
                Complete(InAppPopupResult.Close);
                return;
            }
            
            // Returns false for a missing SKU, a zero amount, a controller that died while the
            // container was being created, or a failed popup SetData.
            var initResult = await CreateAndInitPopupBySkyId(bundle);
            if (!IsControllerAlive)
            {
                return;
            }
            
            // If the failure happened before the popup was constructed (no SKU, or a zero amount),
            // _popup is still null at this point.
            if (!initResult) {
                Log.Error(LogCategory.Feature, "ImageInAppWithBundleController: popup wasn't initialized");
                _popup.DisposeIfNotNull();
                Complete(InAppPopupResult.Close);
                return;
            }
            
            _analytics.LogEvent(_analytics.CreateEventBuilder(InAppEvents.InAppImpressionSuccessEvent(_inApp)).ApplyFunnel("transaction").Build());
            
            var showResult = await ShowPopup();
            if (!IsControllerAlive)
            {
                return;
            }
            
            Complete(showResult);
        }
        
        protected override void OnStop()
        {
        }

        /// <summary>
        /// Asks the bundles service for a single bundle, using the message's BundleId, and takes
        /// the first element of the answer. An empty answer, a null first element or a dead
        /// controller each yield BundleModel.Empty, and the first two are also logged.
        /// </summary>
        private async Task<BundleModel> GetBundle(string bundleId)
        {
            var bundleAll = await _bundlesService.GetBundlesList(new[] {_inApp.Data.BundleId});
            if (!IsControllerAlive)
            {
                return BundleModel.Empty;
            }
            
            if (bundleAll.Length == 0) {
                Log.Error(LogCategory.Feature, $"ImageInAppWithBundleController: Bundle service didn't return the bundle for bundleId:  {_inApp.Data.BundleId}");
                return BundleModel.Empty;
            }

            var bundleSelected = bundleAll[0];
            if (bundleSelected == null) {
                Log.Error(LogCategory.Feature, $"ImageInAppWithBundleController: Bundle service returned null result for bundleId:  {_inApp.Data.BundleId}");
                return BundleModel.Empty;
            }

            return bundleSelected;
        }
        
        private async Task<bool> CreateAndInitPopupBySkyId(BundleModel bundle)
        {
            // The ?. gives null when no unit has SkuId "0", and the as cast gives null when that
            // unit's Data is not a SkuDataAmountModel. Either case counts as an init failure.
            var sku = bundle.AllSkuUnits.FirstOrDefault(su => su.SkuId == "0")?.Data as SkuDataAmountModel;
            if (sku == null)
            {
                return false;
            }

            double coinsAmount = sku.Amount;

            // Comparing against double.Epsilon rejects zero and any negative amount. For example,
            // 0 or -5 fails here, while 1 passes.
            if (coinsAmount <= double.Epsilon) {
                Log.Error(LogCategory.Feature, $"ImageInAppWithBundleController: CoinsAmount is 0 for bundleId:  {_inApp.Data.BundleId}");
                return false;
            }
            
            // The coins container is created before the popup, because SetData needs it.
            var coinsContainer = await _inAppViewFactory.CreateCoinsContainerItem();
            if (!IsControllerAlive)
            {
                return false;
            }
            
            // The popup is built in its message variant whenever the message has any action other
            // than None.
            bool withMessage = _inApp.Data.Action != MessageAction.None;
            _popup = new InAppImageWithCoinsContainerPopup(_game, UIFactory, _webImageLoader, withMessage);
            
            return await _popup.SetData(coinsContainer, coinsAmount, _stream, _inApp);
        }
        
        /// <summary>
        /// Keeps the popup subscribed to the expiration timer only while it is on screen. The
        /// Disposable removes the handler on every exit from the using block.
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

        protected override void OnDispose()
        {
            if (_popup != null)
            {
                // The handler is removed again here. Removing a delegate that is not attached
                // leaves the event unchanged, so this is harmless after ShowPopup's own removal.
                _inAppExpirationMonitor.OnTimerTick -= _popup.OnTimerTick;

                _popup.Dispose();
            }
        }
    }
}
