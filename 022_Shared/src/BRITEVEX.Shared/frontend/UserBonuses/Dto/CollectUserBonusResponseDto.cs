/*
 * Raw collect reply from the bonus frontend, before CollectUserBonusResponseBuilder filters and
 * maps it.
 */
using BRITEVEX.Bonuses.API.Models;

namespace BRITEVEX.UserBonuses.API.Frontend.Dto
{
    public class CollectUserBonusResponseDto
    {
        public string id;
        public BonusTypeId bonusTypeId;
        public object additionalData;
        public UserBonusSkuUnitResultDto[] skuUnitResults;
    }
}
