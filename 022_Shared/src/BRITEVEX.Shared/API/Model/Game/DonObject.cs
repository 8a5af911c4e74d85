namespace BRITEVEX.Shared.API.Model.Game
{
    // A double-or-nothing round (as in the first commit's Generated/Requests.cs, which stays out).
    public class DonObject
    {
        public int[] cards_array;
        public double don_balance;
        public int[] don_game_multiplayers;
        public int don_game_type;
    }
}
