/*
 * One bonus as listed by the bonus frontend. UserBonusDtoParser replaces additionalData with a
 * typed model, and UserBonusBuilder turns the DTO into a UserBonus.
 */
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.UserBonuses.API.Model.Dto;

namespace BRITEVEX.UserBonuses.API.Frontend.Dto
{
    public class UserBonusDto
    {
        public string id;
        public string bonusStage;
        public long createdTs;
        public long activeTtlMillis; //TTL – Time to live
        public BonusTypeId bonusTypeId;
        public string assetId;
        public object additionalData;
        public UserBonusSkuUnitDto[] skuUnits;
    }
}
