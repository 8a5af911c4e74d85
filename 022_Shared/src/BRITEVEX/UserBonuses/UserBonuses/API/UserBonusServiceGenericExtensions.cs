/*
 * Generic helpers on IUserBonusService: one resolves a bonus type string to a BonusTypeId and
 * wraps each returned bonus in UserBonus<T>, the other forwards a collect request unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.UserBonuses.API.Model.UserBonuses;

namespace BRITEVEX.UserBonuses.API
{
    public static class UserBonusServiceGenericExtensions
    {
        public static IEnumerable<UserBonus<T>> GetBonusesInfo<T>(this IUserBonusService service, string bonusType)
            where T : class
        {
            var typeId = BonusTypeIdConverter.ToBonusTypeId(bonusType);
            // An unrecognized type string returns an empty sequence without calling the service.
            if (typeId == BonusTypeId.Unknown)
            {
                return Enumerable.Empty<UserBonus<T>>();
            }

            // ToList builds the wrappers once, so enumerating the result twice reuses the same
            // UserBonus<T> objects.
            return service.GetBonusesInfo(typeId).Select(b => new UserBonus<T>(b)).ToList();
        }

        public static Task<CollectUserBonusResponse> Collect<T>(this IUserBonusService service, string bonusId,
            BonusTypeId bonusType = BonusTypeId.Unknown, bool bonusNewFrontend = false)
        {
            return service.Collect(bonusId, bonusType, bonusNewFrontend);
        }
    }
}
