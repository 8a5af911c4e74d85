using System.Collections.Generic;
using BRITEVEX.UserBonuses.API.Frontend.Dto;
using BRITEVEX.UserBonuses.API.Model.UserBonuses;

namespace BRITEVEX.UserBonuses.API.Frontend
{
    // Makes the user bonus models of the frontend bonus service's records.
    public interface IUserBonusBuilder
    {
        List<UserBonus> ToUserBonuses(List<UserBonusDto> bonusesFrontend);
    }
}
