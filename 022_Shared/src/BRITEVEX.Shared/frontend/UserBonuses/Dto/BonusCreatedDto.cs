/*
 * Carries a created bonus's id and its bonus type.
 */
using BRITEVEX.Bonuses.API.Models;

namespace BRITEVEX.UserBonuses.API.Frontend.Dto
{
    public class BonusCreatedDto
    {
        public string bonusId;
        public BonusTypeId bonusTypeId;
    }
}
