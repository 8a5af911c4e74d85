/*
 * Mutable bag of values for a level up popup; every field starts at its default value, so callers
 * fill them in after construction.
 */
using BRITEVEX.GameSharing.API.Model;

namespace BRITEVEX.LevelUp.API.Model
{
    public class LevelUpPopupInfo
    {
        public double MaxBet;
        public double SpecialBonus;
        public double MaxMegaBonus;
        public double CoinsGift;
        public int Level;
        public int ClubPoints;
        public bool IsNotificationMode;
        public ShareTokenProvider ShareTokens;
        public double TrsPoints;
    }
}
