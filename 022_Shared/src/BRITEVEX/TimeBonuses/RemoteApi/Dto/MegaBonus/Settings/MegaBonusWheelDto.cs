/*
 * Wire mega bonus wheel, given as an array of wedges.
 */
namespace BRITEVEX.TimeBonuses.RemoteApi.Dto.MegaBonus.Settings
{
    public class MegaBonusWheelDto
    {
        public MegaBonusWedgeDto[] wedges;
    }
}
