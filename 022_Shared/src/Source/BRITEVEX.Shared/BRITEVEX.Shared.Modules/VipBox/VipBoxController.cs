/*
 * Drives the VIP box screen. On start it loads a font and checks whether the feature is enabled
 * and out of maintenance, and only then requests the "vip_box" remote assets. It then shows either
 * the chat view or a maintenance popup and completes with Unit.Nothing. The chat view controller
 * is activated when the view is created and deactivated on stop.
 */
using System;
using System.Threading.Tasks;
using Core;
using SYDENOR.Common.UI;
using Evtero;
using Evtero.Ext;
using Evtero.Scene.V3;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.CommonViews.Popups;
using BRITEVEX.DynamicFont.API;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using BRITEVEX.Shared.VipBox.View;
using BRITEVEX.TextResources;
using VipChat.Service.Api;
using VipChat.View;
using VipChat.View.Api;

namespace BRITEVEX.Shared.VipBox
{
    public class VipBoxController : SYDENOR.Common.Controllers.Infra.UIControllerWithResultBase
    {
        private readonly IVipChatService _vipChat;
        private readonly IVipBoxService _vipBoxService;
        private readonly IRemoteAssetsHandler _assetsHandler;
        private readonly IDynamicFontBuilder _fontBuilder;

        private VipChatView _view;
        private IVipChatViewController _viewController;

        public override bool HasFastInitialization => true;

        public VipBoxController
        (
            IVipBoxService vipBoxService,
            IVipChatService vipChat,
            SYDENOR.Common.View.UIFactory uiFactory,
            IOverlayFactory overlayFactory,
            IRemoteAssetsHandler assetsHandler,
            IDynamicFontBuilder fontBuilder
        ) : base(uiFactory, overlayFactory)
        {
            _vipChat = vipChat;
            _vipBoxService = vipBoxService;
            _assetsHandler = assetsHandler;
            _fontBuilder = fontBuilder;
        }

        protected override void OnInitialize()
        {
        }

        /// <summary>
        /// Runs as async void, so nothing awaits it, and each await is followed by an
        /// IsControllerAlive check.
        /// </summary>
        protected override async void OnStart()
        {
            await _fontBuilder.Load(DynamicFontType.NotoSansRegular, StopToken);

            // Returns here if the controller was shut down while the font loaded, so no view or
            // popup is created for a dead controller.
            if (!IsControllerAlive) return;

            bool isVipBoxAvailable = false;

            // When the feature is off or in maintenance, the asset request is skipped and
            // isVipBoxAvailable stays false. A false result from the asset request also leads to
            // the maintenance popup.
            if (_vipBoxService.IsEnabled && !_vipBoxService.IsMaintenance)
                isVipBoxAvailable = await _assetsHandler.RequestAndWait("vip_box", StopToken, ViewContext, OverlayFactory);
            
            if(!IsControllerAlive) return;

            await (isVipBoxAvailable ? ShowMainView() : ShowMaintenance());

            // Reached only after the chosen view or popup task has finished.
            Complete(Unit.Nothing);
        }

        private Task ShowMaintenance()
        {
            return this.CreateAndShowPopup(OverlayFactory,
                () =>
                    UIFactory.CreateAndInitialize<ErrorFeatureMaintenancePopup>()
                        .WithTitle(AppResources.Popups_FeatureMaintenance_title)
                        .WithText(AppResources.Popups_FeatureMaintenance_line1, AppResources.Popups_FeatureMaintenance_line2)
                        .WithButtonText(AppResources.Popups_btnName_Ok));
        }

        private Task ShowMainView()
        {
            _view = UIFactory.CreateAndInitialize<VipChatView>();
            // Chat is activated before the view is shown, and OnStop deactivates it through this
            // same controller.
            _viewController = new VipChatViewController(_vipChat, _view);
            _viewController.ActivateChat();

            return ViewContext.Show(_view, StopToken);
        }

        protected override void OnStop()
        {
            // Null-conditional because on the maintenance path ShowMainView never ran and no view
            // controller exists.
            _viewController?.DeactivateChat();
        }

        protected override void OnDispose() => _view.DisposeIfNotNull();
    }
}
