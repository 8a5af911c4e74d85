/*
 * Wire pairing of a multiplier's name with its numeric value.
 */
namespace BRITEVEX.TimeBonuses.RemoteApi.Dto.MegaBonus.Settings
{
    public class MegaBonusMultiplierInfoDto
    {
        public string name;
        public double value;
    }
}
