/*
 * Wire data for claiming a special bonus, carrying only the bonus id.
 */
namespace BRITEVEX.TimeBonuses.RemoteApi.Dto.SpecialBonus.Claim
{
    public class ClaimSpecialBonusDto
    {
        public string bonusId;
    }
}
