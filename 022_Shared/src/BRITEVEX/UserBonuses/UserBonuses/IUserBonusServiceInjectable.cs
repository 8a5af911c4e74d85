/*
 * Extends IUserBonusService with a refresh that takes an array of UserBonusDto.
 */
using System.Threading.Tasks;
using BRITEVEX.UserBonuses.API;
using BRITEVEX.UserBonuses.API.Frontend.Dto;

namespace BRITEVEX.UserBonuses
{
    public interface IUserBonusServiceInjectable : IUserBonusService
    {
        Task RefreshInjected(UserBonusDto[] dtos);
    }
}
