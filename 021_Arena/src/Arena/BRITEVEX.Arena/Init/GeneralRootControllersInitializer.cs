/*
 * Adds general-purpose root controllers as children of a given controller: maintenance errors,
 * asset permission cancellation, blocked requests and the third-party rendering dialog. Each is
 * built by the controller factory with the parent's view context, then attached with AddController
 * in that order.
 */
using BRITEVEX.Arena.AssetsPermissions.Controller;
using BRITEVEX.Arena.Login.Maintenance;
using BRITEVEX.Arena.Maintenance;
using SYDENOR.Common.Controllers.Infra;
using Evtero.Scene.V3;
using BRITEVEX.AutofacExtensions.Factories;


namespace BRITEVEX.Arena.Init
{
    public class GeneralRootControllersInitializer : IRootControllersInitializer
    {
        protected readonly IControllerFactory ControllerFactory;

        public GeneralRootControllersInitializer(IControllerFactory controllerFactory)
        {
            ControllerFactory = controllerFactory;
        }

        /// <summary>
        /// Virtual, so a derived initializer can replace or extend this set; the protected
        /// ControllerFactory is available to it.
        /// </summary>
        public virtual void AddRootControllers(ControllerBase controller, ContainerNode rootScene)
        {
            // All four children share this one view context taken from the parent, rather than
            // each getting a child context.
            var viewContext = controller.ViewContext;
            var maintenanceErrorController = ControllerFactory
                .CreateEx<MaintenanceErrorController>()
                .WithContext(viewContext)
                .Build();
            controller.AddController(maintenanceErrorController);

            var permissionCancellationController = ControllerFactory
                .CreateEx<AssetsPermissionsCancellationController>()
                .WithContext(viewContext)
                .Build();
            controller.AddController(permissionCancellationController);

            var blockedRequestController = ControllerFactory
                .CreateEx<BlockedRequestController>()
                .WithContext(viewContext)
                .Build();
            controller.AddController(blockedRequestController);

            var renderController = ControllerFactory
                .CreateEx<ThirdParty.Render.Controller.RenderingThirdPartyDialogController>()
                .WithContext(viewContext)
                .Build();
            controller.AddController(renderController);
        }
    }
}
