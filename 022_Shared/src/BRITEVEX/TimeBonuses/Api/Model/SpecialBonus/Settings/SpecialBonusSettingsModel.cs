/*
 * Immutable special bonus settings that derive from TimeBonusSettingsModelBase, so they can be
 * returned where the base settings type is expected; they hold an interval in seconds, payer and
 * turbo flags and several multipliers.
 */
namespace BRITEVEX.TimeBonuses.API.Model.SpecialBonus.Settings
{
    public class SpecialBonusSettingsModel : TimeBonusSettingsModelBase
    {
        public readonly long IntervalInSec;
        public readonly bool IsRecentPayer;
        public readonly bool IsTurboAvailable;
        public readonly double TurboMultiplier;
        public readonly double BonusWinValue;
        public readonly double ClubMultiplier;
        /// <summary>
        /// PrasMultiplier is a float, while the other multipliers are doubles.
        /// </summary>
        public readonly float PrasMultiplier;

        public SpecialBonusSettingsModel(long intervalInSec, bool isRecentPayer, bool isTurboAvailable, double turboMultiplier,
            double bonusWinValue, double clubMultiplier, float prasMultiplier)
        {
            IntervalInSec = intervalInSec;
            IsRecentPayer = isRecentPayer;
            IsTurboAvailable = isTurboAvailable;
            TurboMultiplier = turboMultiplier;
            BonusWinValue = bonusWinValue;
            ClubMultiplier = clubMultiplier;
            PrasMultiplier = prasMultiplier;
        }

        /// <summary>
        /// Empty sets every field to zero or false, including an interval of zero seconds.
        /// </summary>
        public static readonly SpecialBonusSettingsModel Empty = new SpecialBonusSettingsModel(0, false, false, 0, 0, 0, 0);
    }
}
