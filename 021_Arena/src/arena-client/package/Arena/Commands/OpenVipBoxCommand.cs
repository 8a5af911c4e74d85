/*
 * Opens the VIP box when the VipBox segment feature is enabled. Execute creates a VipBoxController
 * as a child of the given controller and awaits the returned task. With the feature off, it only
 * logs a trace message and returns.
 */
using System.Threading.Tasks;
using Evtero;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Logging;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Controllers;
using SM.Segmentation.API;
using XLog;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Shared.VipBox;

namespace BRITEVEX.Arena.Arena.Commands
{
    public class OpenVipBoxCommand
    {
        private readonly ControllerFactory _controllerFactory;
        private readonly IOverlayFactory _overlayFactory;
        private readonly IFeatureProvider _featureProvider;
        private static readonly Logger Log = LogManager.Default.GetLogger<OpenVipBoxCommand>();

        public OpenVipBoxCommand(
            ControllerFactory controllerFactory,
            IOverlayFactory overlayFactory,
            IFeatureProvider featureProvider)
        {
            _controllerFactory = controllerFactory;
            _overlayFactory = overlayFactory;
            _featureProvider = featureProvider;
        }
            
        public async Task Execute(IControllerBase controller)
        {
            if (_featureProvider.IsSegmentIdEnabled(GameFeature.VipBox))
            {
                // The controller's result type is Unit, so its result is not used, and Execute
                // completes when this await does.
                await controller.CreateAndAddController<VipBoxController, Unit>(_controllerFactory, _overlayFactory);
            }
            else
            {
                Log.Trace(LogCategory.Feature, "Can't open VipChat, because 'VipBox' feature is not available.");
            }
        }
    }
}
