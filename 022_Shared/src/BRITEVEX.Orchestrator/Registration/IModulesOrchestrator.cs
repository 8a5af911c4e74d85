/*
 * Contract for the component that exposes the root UI container and root view context and two
 * Autofac resolution contexts. It lets callers attach and detach controllers, and it starts
 * modules whose activation depends on a feature provider.
 */
using Autofac;
using Evtero.Scene.V3;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SM.Segmentation.API;

namespace BRITEVEX.Orchestrator.Registration
{
    /// <summary>
    /// Оркестратор модулей приложения
    /// </summary>
    public interface IModulesOrchestrator
    {
        void StartFeatureDependentModules(IFeatureProvider featureProvider);
        void AddController(IControllerBase controller);
        void RemoveController(IControllerBase controller);
        ContainerNode RootCanvas { get; }
        IViewContext RootViewContext { get; }
        IComponentContext ComponentContext { get; }
        IComponentContext MachinesComponentContext { get; }
    }
}
