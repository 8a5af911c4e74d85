using SYDENOR.Common.Controllers.Infra;

namespace BRITEVEX.Clans.Arena.Commands.Params
{
    /// <summary>
    /// What the arena's deeplinking hands to the clans module's "JoinClanDeeplinkProccesing" command (topic "SM.Clan"):
    /// the controller over which the module shows its join flow, and the clan the deeplink names.
    /// </summary>
    public class JoinClanDeeplinkParams
    {
        public ControllerBase Controller { get; set; }

        public string ClanId { get; set; }
    }
}
