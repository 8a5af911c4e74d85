namespace BRITEVEX.Shared.API.Model.Game
{
    public class StartBonusGameRequest : AuthenticatedRequestBase
    {
        // value chosen: no file of the sources gives it (the NRE server's action of the same step)
        public readonly string cmd = "START_BONUS_GAME";

        public int game_id;
        public string restore_bi;
    }
}
