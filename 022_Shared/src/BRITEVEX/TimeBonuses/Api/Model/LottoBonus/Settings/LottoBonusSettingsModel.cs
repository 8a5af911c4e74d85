/*
 * Lotto bonus settings that hold the ball list and a multiplier; the constructor keeps the
 * caller's array itself.
 */
namespace BRITEVEX.TimeBonuses.API.Model.LottoBonus.Settings
{
    public class LottoBonusSettingsModel : TimeBonusSettingsModelBase
    {
        public readonly LottoBonusBallModel[] BallModels;
        public readonly double TrsMultiplier;

        public LottoBonusSettingsModel(LottoBonusBallModel[] ballModels, double trsMultiplier)
        {
            BallModels = ballModels;
            TrsMultiplier = trsMultiplier;
        }

        /// <summary>
        /// Shared fallback with no balls and a zero multiplier.
        /// </summary>
        public static readonly LottoBonusSettingsModel Empty = new LottoBonusSettingsModel(new LottoBonusBallModel[0], 0);
    }
}
