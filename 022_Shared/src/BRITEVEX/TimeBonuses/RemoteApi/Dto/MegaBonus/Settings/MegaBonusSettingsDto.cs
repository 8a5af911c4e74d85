/*
 * Wire root of the mega bonus settings, wrapping a single wheel.
 */
namespace BRITEVEX.TimeBonuses.RemoteApi.Dto.MegaBonus.Settings
{
    public class MegaBonusSettingsDto
    {
        public MegaBonusWheelDto wheel;
    }
}
