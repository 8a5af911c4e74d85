/*
 * Wire type for lotto bonus settings; it declares no fields.
 */
namespace BRITEVEX.TimeBonuses.RemoteApi.Dto.LottoBonus.Settings
{
    public class LottoBonusSettingsDto
    {
    }
}
