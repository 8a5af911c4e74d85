namespace BRITEVEX.Shared.API.Model.Game
{
    public class IgnoreBonusGameRequest : AuthenticatedRequestBase
    {
        // value chosen: no file of the sources gives it (the NRE server's action of the same step)
        public readonly string cmd = "BONUS_GAME_RESTORE_IGNORED";

        public int game_id;
    }
}
