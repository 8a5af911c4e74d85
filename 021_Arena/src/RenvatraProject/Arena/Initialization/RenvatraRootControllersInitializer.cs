/*
 * Adds a Facebook status controller on top of the general root controllers, built with the parent
 * controller's view context and drawn on the root scene.
 */
using SYDENOR.Common.Controllers.Infra;
using Evtero.Scene.V3;
using SYDENOR.Common.Controllers.Orientation;
using BRITEVEX.Arena.Login;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Shared.Common.Controllers.UI;
using BRITEVEX.Shared.Login;
using BRITEVEX.Shared.Login.Reconnect.TransactionsRecovery;

namespace BRITEVEX.Arena.Init
{
    public class RenvatraRootControllersInitializer : GeneralRootControllersInitializer
    {
        public RenvatraRootControllersInitializer(IControllerFactory controllerFactory) : base(controllerFactory)
        {
        }

        public override void AddRootControllers(ControllerBase controller, ContainerNode rootScene)
        {
            // The base controllers are added first, so the status controller is added after them.
            base.AddRootControllers(controller, rootScene);

            var facebookStatusController = ControllerFactory.CreateEx<FacebookStatusController>()
                .WithContext(controller.ViewContext)
                .WithCanvas(rootScene)
                .Build();
            controller.AddController(facebookStatusController);
        }
    }
}
