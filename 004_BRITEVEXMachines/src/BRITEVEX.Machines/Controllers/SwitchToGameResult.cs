/*
 * Controller result that carries the SwitchGameEvent it was created with, alongside the controller
 * passed to the base.
 */
using SYDENOR.Common.Controllers;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SM.Boom.UI;
using BRITEVEX.Games.API.Events;

namespace BRITEVEX.Machines.Controllers
{
    public class SwitchToGameResult : ResultBase
    {
        public readonly SwitchGameEvent Event;


        public SwitchToGameResult(ControllerBase controller, SwitchGameEvent switchGameEvent) : base(controller)
        {
            Event = switchGameEvent;
        }
    }
}
