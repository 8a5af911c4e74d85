/*
 * Immutable payload pairing a tutorial type string with the controller it concerns and an optional
 * container node for its view.
 */
using Evtero.Scene.V3;
using SYDENOR.Common.Controllers.Infra;

namespace BRITEVEX.Shared.EventBus.Events.Tutorial
{
    public class ShowTutorialData
    {
        public readonly string TutorialType;
        public readonly ControllerBase Controller;
        public readonly ContainerNode ViewContainer;

        /// <summary>
        /// When viewContainer is omitted, ViewContainer stays null, so readers must check it before
        /// use.
        /// </summary>
        public ShowTutorialData(string tutorialType, ControllerBase controller, ContainerNode viewContainer = null)
        {
            TutorialType = tutorialType;
            Controller = controller;
            ViewContainer = viewContainer;
        }
    }
}
