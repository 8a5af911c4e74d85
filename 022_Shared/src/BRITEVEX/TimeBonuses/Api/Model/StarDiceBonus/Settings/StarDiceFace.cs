namespace BRITEVEX.TimeBonuses.API.Model.StarDiceBonus.Settings
{
    // also the server's dice face ("id", "multiplier"; Newtonsoft matches names without regard to case)
    public class StarDiceFace
    {
        public int Id;
        public double Multiplier;
    }
}
