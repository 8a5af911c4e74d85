/*
 * Wire interval length in seconds, with its named interval multipliers.
 */
namespace BRITEVEX.TimeBonuses.RemoteApi.Dto.SpecialBonus.Settings
{
    public class SpecialBonusIntervalInfoDto
    {
        public long intervalInSec;
        public SpecialBonusMultiplierInfoDto[] intervalMultipliers;
    }
}
