/*
 * Wire pairing of a special bonus multiplier's Name with its value.
 */
namespace BRITEVEX.TimeBonuses.RemoteApi.Dto.SpecialBonus.Settings
{
    public class SpecialBonusMultiplierInfoDto
    {
        public string Name;
        public double value;
    }
}
