/*
 * Attaches the root controllers to a parent controller and the root scene container.
 */
namespace BRITEVEX.Arena.Init
{
    using Evtero.Scene.V3;

    using SYDENOR.Common.Controllers.Infra;

    public interface IRootControllersInitializer
    {
        void AddRootControllers(ControllerBase controller, ContainerNode rootScene);
    }
}
