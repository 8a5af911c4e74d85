/*
 * Typed read-only snapshot of a UserBonus. It copies the id, the type and the UTC expiry, and
 * converts the info to T through GetBonusInfoAs. As a result, bonusInfo is null when the stored
 * info is neither a JObject nor a T.
 */
using System;
using BRITEVEX.Bonuses.API.Models;

namespace BRITEVEX.UserBonuses.API.Model.UserBonuses
{
    public class UserBonus<T> where T : class
    {
        public readonly string bonusId;
        public readonly BonusTypeId bonusType;
        public readonly DateTime expirationTimeUtc;
        public readonly T bonusInfo;

        public UserBonus(UserBonus bonus)
        {
            bonusId = bonus.BonusId;
            bonusType = bonus.BonusType;
            expirationTimeUtc = bonus.ExpirationTimeUTC;
            bonusInfo = bonus.GetBonusInfoAs<T>();
        }
    }
}
