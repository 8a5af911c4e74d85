/*
 * Mutable star dice face holding an id and its multiplier.
 */
namespace BRITEVEX.TimeBonuses.API.Model.StarDiceBonus.Settings
{
    public class StarDiceFace
    {
        public int Id;
        public double Multiplier;
    }
}
