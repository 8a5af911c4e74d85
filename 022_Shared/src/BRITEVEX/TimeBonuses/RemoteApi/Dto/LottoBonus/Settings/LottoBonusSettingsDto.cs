using BRITEVEX.TimeBonuses.API.Model.LottoBonus.Settings;

namespace BRITEVEX.TimeBonuses.RemoteApi.Dto.LottoBonus.Settings
{
    // field names chosen: no file of the sources gives the server's
    public class LottoBonusSettingsDto
    {
        public LottoBonusBallModel[] balls;
        public double trsMultiplier;
    }
}
