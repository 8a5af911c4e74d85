/*
 * Wire data for a mega bonus spin, carrying only the bonus id.
 */
namespace BRITEVEX.TimeBonuses.RemoteApi.Dto.MegaBonus.Spin
{
    public class MegaBonusSpinDto
    {
        public string bonusId;
    }
}
