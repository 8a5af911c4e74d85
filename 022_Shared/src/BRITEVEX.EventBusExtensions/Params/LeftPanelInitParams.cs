/*
 * Settings for initialising the left panel: its canvas, its view context and two feature switches.
 */
using Evtero.Scene.V3;
using SYDENOR.Common.UI;

namespace BRITEVEX.EventBusExtensions.Params {
    public class LeftPanelInitParams {
        public ContainerNode Canvas;
        public IViewContext ViewContext;
        public bool TournamaniaEnabled;
        public bool SnakesEnabled;
    }
}
