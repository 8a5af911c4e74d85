namespace BRITEVEX.Shared.API.Model.Game
{
    public class StartGameRequest : AuthenticatedRequestBase
    {
        // value chosen: no file of the sources gives it (the command stubs/Server answers)
        public readonly string cmd = "START_GAME";

        public int game_id;
    }
}
