/*
 * A bonus as the client sees it, with readonly fields set once by the constructor: ids, creation
 * timestamp, UTC expiry, sku units and an untyped info object read back through GetBonusInfo.
 * Empty stands for no bonus. Two obsolete accessors derive a value and a SkuId from the first sku
 * unit.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using SYDENOR.Common.Model;
using BRITEVEX.Bonuses.API.Models;

namespace BRITEVEX.UserBonuses.API.Model.UserBonuses
{
    public partial class UserBonus
    {
        public readonly long CreatedTs;
        public readonly DateTime ExpirationTimeUTC;
        public readonly string BonusId;
        public readonly BonusTypeId BonusType;
        public readonly bool ReceivedFromNewBonusFrontend;
        public readonly Dto.UserBonusSkuUnitDto[] SkuUnits;

        /// <summary>
        /// Empty has no id, Unknown type and no units, and it never expires.
        /// </summary>
        public static UserBonus Empty = new UserBonus(0, DateTime.MaxValue, string.Empty, BonusTypeId.Unknown, new Dto.UserBonusSkuUnitDto[0], new object(), true);

        private readonly object _bonusInfoInternal;

        public UserBonus(long createdTs, DateTime expirationTimeUtc, string bonusId, BonusTypeId bonusType, Dto.UserBonusSkuUnitDto[] skuUnits, object bonusInfoInternal, bool receivedFromNewBonusFrontend)
        {
            CreatedTs = createdTs;
            ExpirationTimeUTC = expirationTimeUtc;
            BonusId = bonusId;
            BonusType = bonusType;
            SkuUnits = skuUnits;
            _bonusInfoInternal = bonusInfoInternal;
            ReceivedFromNewBonusFrontend = receivedFromNewBonusFrontend;
        }

        /// <summary>
        /// Combines id and creation time: id abc created at 42 gives "id:abc - ts:42", so two
        /// bonuses that share an id still differ by timestamp.
        /// </summary>
        public string UniqueId => $"id:{BonusId} - ts:{CreatedTs}";

        /// <summary>
        /// Same lookup as CollectUserBonusResponse.GetBonusInfo. A JObject is converted to T when
        /// that yields non-null; otherwise the stored object is cast with as, giving null for any
        /// other type.
        /// </summary>
        public T GetBonusInfo<T>() where T : BonusInfoBase
        {
            if (_bonusInfoInternal is JObject) // ignore-frontend-models
            {
                var converted = (_bonusInfoInternal as JObject).ToObject<T>(); // ignore-frontend-models
                if (converted != default(T))
                {
                    return converted;
                }
            }
            return _bonusInfoInternal as T;
        }

        [System.Obsolete("Don't use this method. Calculate value with SM.UserBonuses.API.Extension.UserBonusExtensions")]
        public double GetBonusValue()
        {
            const double defaultValue = 0;

            if (SkuUnits.Length == 0)
            {
                return defaultValue;
            }

            var firstSkuUnit = SkuUnits.First();

            // Only the first unit counts. ExtraPicks reads pickAmount, and every other kind reads
            // amount, so a Coins unit with amount 500 returns 500.
            if (firstSkuUnit.skuId == SkuId.ExtraPicks)
            {
                return firstSkuUnit.skuData.pickAmount;
            }

            return firstSkuUnit.skuData.amount;
        }

        [System.Obsolete("Don't use this method. Get value from SkuUnits")]
        public SkuId BonusSkuId
        {
            get
            {
                if (SkuUnits.Length == 0)
                {
                    return SkuId.Coins;
                }

                var first = SkuUnits.First();
                return first.skuId;
            }
        }
    }
}
