/*
 * Declares showing a tutorial type for a controller, with an optional view container that defaults
 * to null; marked Obsolete.
 */
using SYDENOR.Common.Controllers.Infra;
using Evtero.Scene.V3;

namespace BRITEVEX.Tutorial.Api.Command
{
    [System.Obsolete("Use ITutorialHandler instead")]
    public interface IShowTutorialCommand
    {
        void Execute(string tutorialType, IControllerBase controller, ContainerNode viewContainer = null);
    }
}
