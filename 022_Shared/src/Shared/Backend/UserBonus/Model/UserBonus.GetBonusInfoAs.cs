/*
 * Returns the stored bonus info as T. A Json.NET JObject is deserialized into a new T. Anything
 * else is cast with as, which gives null when the value is not a T.
 */
using Newtonsoft.Json.Linq;

namespace BRITEVEX.UserBonuses.API.Model.UserBonuses
{
    public partial class UserBonus
    {
        public T GetBonusInfoAs<T>() where T : class
        {
            if (_bonusInfoInternal is JObject jObject)
            {
                return jObject.ToObject<T>();
            }
            return _bonusInfoInternal as T;
        }
    }
}
