/*
 * Pairs a bonus API response with the status the service derived for it.
 */
using BRITEVEX.UserBonuses.API;

namespace BRITEVEX.Shared.UserBonuses.SpecialBonus
{
    public class SpecialBonusResponseModel<T>
    {
        public T Response;
        public BonusResponseStatus Status;
    }
}
