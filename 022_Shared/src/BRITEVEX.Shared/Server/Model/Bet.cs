namespace BRITEVEX.Shared.Server.Model
{
    // The bet an Ore server answer names: its id in the game's bet list and its value in coins.
    public class Bet
    {
        public int id;
        public double value;
    }
}
