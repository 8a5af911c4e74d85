/*
 * Declares a conversion from a list of frontend bonus DTOs to a list of UserBonus models.
 */
using System.Collections.Generic;
using BRITEVEX.UserBonuses.API.Frontend.Dto;
using BRITEVEX.UserBonuses.API.Model.UserBonuses;

namespace BRITEVEX.UserBonuses.API.Frontend
{
    public interface IUserBonusBuilder
    {
        List<UserBonus> ToUserBonuses(List<UserBonusDto> bonusesFrontend);
    }
}
