/*
 * Holds the level and reward amounts that LevelUpPopup.SetData formats into its texts.
 */
namespace BRITEVEX.Shared.LevelUp
{
    public class LevelUpPopupInfo
    {
        public double MaxBet;
        public double SpecialBonus;
        public double MaxMegaBonus;
        public double CoinsGift;
        public int Level;
        public double TrsPoints;
    }
}
