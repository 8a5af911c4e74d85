namespace BRITEVEX.Shared.Server.Model
{
    // The bet an Ore server answer names: its id in the game's bet list, its value in coins and the level it opens at.
    public class Bet
    {
        public int id;
        public double value;
        public int level_id;
    }
}
