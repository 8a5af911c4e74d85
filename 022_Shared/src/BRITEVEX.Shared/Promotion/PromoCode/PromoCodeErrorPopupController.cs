/*
 * Shows the promo-code expired popup as a controller that completes with no value. On start it
 * waits for the "promocode_popups" remote assets, using a timeout taken from dynamic config. It
 * shows the popup only if the assets arrived and the controller is still alive. It completes in
 * every case, so whoever awaits it resumes.
 */
using System.Threading.Tasks;
using DynamicConfig;
using JetBrains.Annotations;
using Evtero;
using Evtero.Scene.V3;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Shared.PromoCode.UI;

namespace BRITEVEX.Shared.PromoCode
{
    using UIFactory = SYDENOR.Common.View.UIFactory;
    [UsedImplicitly]
    public class PromoCodeErrorPopupController : SYDENOR.Common.Controllers.Infra.UIControllerWithResultBase, ICommandFactoryAware
    {
        private readonly IRemoteAssetsHandler _assetsHandler;
        private readonly IDynamicConfig _dynamicConfig;

        public PromoCodeErrorPopupController(
            UIFactory uiFactory,
            IOverlayFactory overlayFactory,
            ICommandFactory commandFactory,
            IRemoteAssetsHandler assetsHandler,
            IDynamicConfig dynamicConfig)
            : base(uiFactory, overlayFactory)
        {
            _assetsHandler = assetsHandler;
            _dynamicConfig = dynamicConfig;
            CommandFactory = commandFactory;
        }

        /// <summary>
        /// Exposed for ICommandFactoryAware and set once in the constructor.
        /// </summary>
        public ICommandFactory CommandFactory { get; }

        public override bool HasFastInitialization => true;

        protected override void OnInitialize()
        {
        }

        protected override async void OnStart()
        {
            var timeoutSec = _dynamicConfig.Get<int>("remote_resources:default_tag_download_timeout_sec");
            var result = await _assetsHandler.RequestAndWait("promocode_popups", StopToken, ViewContext, OverlayFactory, timeoutSec);
            // The controller may have been stopped during the download wait, so liveness is
            // checked before any UI is created.
            if (IsControllerAlive && result)
            {
                await ShowPromocodeExpiredPopup();
            }
            // Reached whether or not the popup was shown; when it was shown, this runs only after
            // the popup task finishes.
            Complete(Unit.Nothing);
        }

        private Task ShowPromocodeExpiredPopup()
        {
            var popup = UIFactory.CreateAndInitialize<PromoCodeExpiredErrorPopup>();
            return this.ShowPopup(popup, stopToken: StopToken);
        }

        protected override void OnStop()
        {

        }

        protected override void OnDispose()
        {

        }
    }
}
