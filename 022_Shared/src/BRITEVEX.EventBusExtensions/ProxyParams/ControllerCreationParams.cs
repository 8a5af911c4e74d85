/*
 * Gives a controller being created its view context and a canvas container node, both fixed at
 * construction.
 */
using Evtero.Scene.V3;
using SYDENOR.Common.UI;

namespace BRITEVEX.EventBusExtensions.ProxyParams {
    public class ControllerCreationParams {
        public readonly IViewContext ViewContext;
        public readonly ContainerNode Canvas;

        public ControllerCreationParams(IViewContext viewContext, ContainerNode canvas) {
            ViewContext = viewContext;
            Canvas = canvas;
        }
    }
}
