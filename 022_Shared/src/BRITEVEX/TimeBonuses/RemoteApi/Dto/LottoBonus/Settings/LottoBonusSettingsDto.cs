namespace BRITEVEX.TimeBonuses.RemoteApi.Dto.LottoBonus.Settings
{
    // no builder of the first commit reads lotto settings; the service only requests them
    public class LottoBonusSettingsDto
    {
    }
}
