/*
 * Plain settings holder for the mega bonus, made up of public fields for a long win cap, double
 * multipliers and a black wedge percentage, integer counts and percents, and feature flags. It has
 * no logic and no defaults beyond the field types' zero and false, so every value is whatever the
 * caller assigns.
 */
namespace BRITEVEX.Shared.MegaBonus
{
    public class MegaBonusOptions
    {
        public long MaximumWinValue;
        public double BonusMultiplier;
        public double BoosterMultiplier;
        public double WhiteWedgeMultiplier;
        public double BlackWedgeMultiplier;
        public double BlackWedgePercents;
        public bool TwoWhiteWedgesEnabled;
        public bool DoubleWhiteWedgesEnabled;
        public bool BlackWedgeMultiplierEnabled;
        public bool BlackWedgeMultiplierVipEnabled;
        public bool BlackWedgeMultiplierOnGoldenSpinEnabled;
        public bool SocialIndicationEnabled;
        public bool LucyBonusEnabled;
        public int LucyBonusPercent;
        public bool IsBonanzaActive;
        public bool IsRestoringMode;
        public int BlackWedgeCount;
        public bool IsFinalValueInGoldenSpinEnabled;
        public bool IsGoldenSpinCollected;
        public bool IsPrasBenefitUiEnabled;
        public int PrasBenefitPercent;
    }
}
