/*
 * Decides whether to show a popup announcing an updated payment page and, if so, shows it and then
 * opens the payment page. Execute compares the user's level with a level read from dynamic config
 * and checks a segmentation feature flag. Only when both match does it start the async flow;
 * otherwise it returns an already completed task. The flow downloads the popup's remote assets
 * behind an overlay, shows the popup as a modal, and then runs the open-payment-page command on
 * the Coins tab. It stops early whenever the controller's stop token is cancelled.
 */
using System.Threading.Tasks;
using Core.Utils;
using DynamicConfig;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Contracts.UserInfo;
using BRITEVEX.LevelUp.API.Command;
using BRITEVEX.LevelUp.View;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using XLog;
using BRITEVEX.Payments.API.Contracts.Command;
using BRITEVEX.Payments.API.Model;
using SM.Segmentation.API;

namespace BRITEVEX.LevelUp.Command
{
    public class ShowPaymentPageUpdatedPopupCommand : IShowPaymentPageUpdatedPopupCommand
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(ShowPaymentPageUpdatedPopupCommand));

        private readonly IDynamicConfig _dynamicConfig;
        private readonly IFeatureProvider _featureProvider;
        private readonly IUserInfoProvider _userInfoProvider;
        private readonly IOverlayFactory _overlayFactory;
        private readonly IRemoteAssetsHandler _assetsHandler;
        private readonly ICommandFactory _commandFactory;
        private readonly UIFactory _uiFactory;

        public ShowPaymentPageUpdatedPopupCommand(IDynamicConfig dynamicConfig,
            IFeatureProvider featureProvider,
            IUserInfoProvider userInfoProvider,
            IOverlayFactory overlayFactory,
            IRemoteAssetsHandler assetsHandler,
            ICommandFactory comaCommandFactory,
            UIFactory uiFactory)
        {
            _dynamicConfig = dynamicConfig;
            _featureProvider = featureProvider;
            _userInfoProvider = userInfoProvider;
            _overlayFactory = overlayFactory;
            _assetsHandler = assetsHandler;
            _commandFactory = comaCommandFactory;
            _uiFactory = uiFactory;
        }
        
        public Task Execute(ControllerBase controller)
        {
            // The level match is exact, so the popup targets a single level: with a config value
            // of 10, a user at level 10 qualifies and a user at level 11 does not.
            var levelUpLevelTargeting = _dynamicConfig.Get<int>("payments:pp_updated_popup_level");
            if (_userInfoProvider.UserLevel == levelUpLevelTargeting && _featureProvider.IsSegmentIdEnabled(GameFeature.PaymentPageUpdatedPopup))
            {
                return ShowPaymentPageUpdatedPopup(controller);
            }
            return TaskUtils.CompletedTask;
        }
        
        private async Task ShowPaymentPageUpdatedPopup(ControllerBase controller)
        {
            // Download timeout in seconds, passed to RequestAndWait below; it is read again on
            // every run.
            var defaultTimeout = _dynamicConfig.Get<int>("remote_resources:default_tag_download_timeout_sec");
            bool successfullyDownloaded;
            
            // The using block disposes the overlay handle as soon as the wait ends, including when
            // the await throws, so the overlay is gone before any modal is shown.
            using (_overlayFactory.Show(controller.ViewContext))
            {
                successfullyDownloaded = await _assetsHandler.RequestAndWait("payment_page_updated_popup", controller.StopToken, defaultTimeout);
            }

            // A cancelled stop token also falls into the else branch and logs the same error as a
            // failed download.
            if (successfullyDownloaded && !controller.StopToken.IsCancellationRequested)
            {
                await controller.ViewContext.ShowModal(_uiFactory.CreateAndInitialize<PaymentPageUpdatedPopup>(), controller.StopToken);
                
                // Checked again after the modal closes, so a stopped controller does not go on to
                // open the payment page.
                if (!controller.StopToken.IsCancellationRequested)
                {
                    await _commandFactory.Get<IOpenPaymentPageCommand>().Execute(controller, TransactionSourceType.PaymentPageUpdatedPopup, PaymentPageTabs.Coins, string.Empty);
                }
            }
            else
            {
                Log.Error("Failed to load \"PaymentPageUpdated\" popup resources, tag:\"payment_page_updated_popup\"");
            }
        }
    }
}
