namespace BRITEVEX.Shared.API.Model.Game
{
    public class BonusChooseRequest : AuthenticatedRequestBase
    {
        // value chosen: no file of the sources gives it (the NRE server's action of the same step)
        public readonly string cmd = "BONUS_ACTION_PROCESS";

        public int game_id;
        public long bonus_uid;
        public int choose;
        public int cheat_id;
        public string add_info;
    }
}
