using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.UserBonuses.API.Model.UserBonuses;

namespace BRITEVEX.UserBonuses.API
{
    // The typed forms of IUserBonusService that the newer callers use: bonuses asked for by the server's
    // bonus type name, their infos read as T.
    public static class UserBonusServiceGenericExtensions
    {
        public static IEnumerable<UserBonus<T>> GetBonusesInfo<T>(this IUserBonusService service, string bonusType)
            where T : class
        {
            var typeId = BonusTypeIdConverter.ToBonusTypeId(bonusType);
            if (typeId == BonusTypeId.Unknown)
            {
                return Enumerable.Empty<UserBonus<T>>();
            }

            return service.GetBonusesInfo(typeId).Select(b => new UserBonus<T>(b)).ToList();
        }

        public static Task<CollectUserBonusResponse> Collect<T>(this IUserBonusService service, string bonusId,
            BonusTypeId bonusType = BonusTypeId.Unknown, bool bonusNewFrontend = false)
        {
            return service.Collect(bonusId, bonusType, bonusNewFrontend);
        }
    }
}
