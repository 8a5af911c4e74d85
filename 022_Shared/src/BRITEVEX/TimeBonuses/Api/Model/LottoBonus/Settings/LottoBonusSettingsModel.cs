namespace BRITEVEX.TimeBonuses.API.Model.LottoBonus.Settings
{
    // the lotto bonus' balls in draw order (the super ball last) and the TRS points' multiplier of its win
    public class LottoBonusSettingsModel : TimeBonusSettingsModelBase
    {
        public readonly LottoBonusBallModel[] BallModels;
        public readonly double TrsMultiplier;

        public LottoBonusSettingsModel(LottoBonusBallModel[] ballModels, double trsMultiplier)
        {
            BallModels = ballModels;
            TrsMultiplier = trsMultiplier;
        }

        public static readonly LottoBonusSettingsModel Empty = new LottoBonusSettingsModel(new LottoBonusBallModel[0], 0);
    }
}
