using Newtonsoft.Json.Linq;

namespace BRITEVEX.UserBonuses.API.Model.UserBonuses
{
    // The rest of UserBonus: its bonus info read as any model (the newer callers' bonus infos are plain DTOs,
    // not BonusInfoBase).
    public partial class UserBonus
    {
        public T GetBonusInfoAs<T>() where T : class
        {
            if (_bonusInfoInternal is JObject jObject) // ignore-frontend-models
            {
                return jObject.ToObject<T>();
            }
            return _bonusInfoInternal as T;
        }
    }
}
