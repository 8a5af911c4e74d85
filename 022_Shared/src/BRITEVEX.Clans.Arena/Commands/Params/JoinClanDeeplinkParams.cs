/*
 * Parameters for joining a clan from a deep link: the controller and the clan id.
 */
using SYDENOR.Common.Controllers.Infra;

namespace BRITEVEX.Clans.Arena.Commands.Params
{
    public class JoinClanDeeplinkParams
    {
        public ControllerBase Controller { get; set; }

        public string ClanId { get; set; }
    }
}
