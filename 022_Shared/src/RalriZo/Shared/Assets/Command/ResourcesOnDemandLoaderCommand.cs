/*
 * Loads remote assets for a tag on demand on behalf of a controller and reports whether they
 * became available. It gives up early when the controller is stopped. After a failed load it logs
 * an error and shows a connection lost popup if the controller and its view are still alive.
 */
using System.Threading.Tasks;
using BRITEVEX.RemoteResourcesExtensions.Contracts;
using SYDENOR.Common.View;
using System;
using Core;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.CommonViews.Popups;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using XLog;
using SYDENOR.Common.Logging;

namespace BRITEVEX.Shared.Assets.Command
{
    public class ResourcesOnDemandLoaderCommand : IResourcesOnDemandLoaderCommand
    {
		private static readonly Logger Log = XLog.LogManager.Default.GetLogger<ResourcesOnDemandLoaderCommand>();

        private readonly IRemoteAssetsHandler _remoteAssetsHandler;
        private readonly IOverlayFactory _overlayFactory;
        private readonly UIFactory _uiFactory;

        public ResourcesOnDemandLoaderCommand(IRemoteAssetsHandler remoteAssetsHandler, IOverlayFactory overlayFactory, UIFactory uiFactory)
        {
            _remoteAssetsHandler = remoteAssetsHandler;
            _overlayFactory = overlayFactory;
            _uiFactory = uiFactory;
        }

        public async Task<bool> Execute(ControllerBase controller, string tag)
        {
            if (!IsControllerActive(controller))
            {
                return false;
            }
            // Waits for the assets, passing along the controller's stop token, view context and
            // overlay factory.
            var assetExists = await _remoteAssetsHandler.RequestAndWait(tag, controller.StopToken,
                controller.ViewContext, _overlayFactory);

            if (!assetExists)
            {
                Log.Error(LogCategory.Feature | LogCategory.Resources, $"{tag} assets wasn't loaded");
                // The controller may have stopped or its view closed during the wait, so the popup
                // is shown only if both are still alive. The result is false either way.
                if (IsControllerActive(controller) && controller.ViewContext.IsAlive)
                {
                    var connectionLostPopup = _uiFactory.CreateAndInitialize<ConnectionLostPopup>()
                        .SetGenericErrorText()
                        .SetLocalConnectionErrorText();
                    await controller.ShowPopup(popup: connectionLostPopup, cancellationToken: controller.StopToken);
                }
                return false;
            }

            return true;
        }

        bool IsControllerActive(ControllerBase controller)
        {
            // A null controller makes the ?. chain yield null, which is not equal to false, so it
            // counts as inactive, as does a controller whose stop token is cancelled.
            return controller?.StopToken.IsCancellationRequested == false;
        }
    }
}
