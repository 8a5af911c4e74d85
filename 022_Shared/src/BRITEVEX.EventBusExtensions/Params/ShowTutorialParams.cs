/*
 * Bundles a tutorial request: the view context, a string naming the tutorial type, and a container
 * node, all fixed at construction.
 */
using Evtero.Scene.V3;
using SYDENOR.Common.UI;

namespace BRITEVEX.EventBusExtensions.Params {
    public class ShowTutorialParams {
        public readonly IViewContext Context;
        public readonly string TutorialType;
        public readonly ContainerNode Container;

        public ShowTutorialParams(IViewContext context, string tutorialType, ContainerNode container) {
            Context = context;
            TutorialType = tutorialType;
            Container = container;
        }
    }
}
