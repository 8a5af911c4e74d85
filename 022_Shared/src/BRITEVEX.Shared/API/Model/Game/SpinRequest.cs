namespace BRITEVEX.Shared.API.Model.Game
{
    public class SpinRequest : AuthenticatedRequestBase
    {
        // value chosen: no file of the sources gives it (the command stubs/Server answers)
        public readonly string cmd = "SPIN";

        public int game_id;
        public int lines_count;
        public int bet_id;
        public int cheat_id;
        public bool accept_rb;
    }
}
