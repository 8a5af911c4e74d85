/*
 * Result of collecting one bonus, built by CollectUserBonusResponseBuilder from the frontend
 * reply. It holds the bonus id, the type, the outcome of each unit and an untyped info object that
 * callers read back through GetBonusInfo.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using SYDENOR.Common.Model;
using BRITEVEX.Bonuses.API.Models;

namespace BRITEVEX.UserBonuses.API.Model.UserBonuses
{
    public class CollectUserBonusResponse
    {
        [System.Obsolete("Don't use this field. Calculate value as CurrentBalance + amount via SM.UserBonuses.API.Extension.UserBonusExtensions")]
        public readonly double balance;
        public readonly string BonusId;
        public readonly BonusTypeId BonusType;
        public readonly UserBonusSkuUnitResultModel[] SkuUnitResults;

        private readonly object _bonusInfoInternal;

        public CollectUserBonusResponse(
            double balance, object bonusInfoInternal, string bonusId, BonusTypeId bonusType, UserBonusSkuUnitResultModel[] skuUnitResults)
        {
            this.balance = balance;
            _bonusInfoInternal = bonusInfoInternal;
            BonusId = bonusId;
            BonusType = bonusType;
            SkuUnitResults = skuUnitResults;
        }

        /// <summary>
        /// If the info is a JObject, it is converted to T and returned when that gives a non-null
        /// object. Otherwise the stored object is cast with as, which yields null when it is not a
        /// T.
        /// </summary>
        public T GetBonusInfo<T>() where T: BonusInfoBase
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

        [System.Obsolete("Don't use this method. Get value from SkuUnitResults")]
        public SkuId BonusSkuId
        {
            get
            {
                // With no units the answer falls back to Coins, as it also does when the first
                // unit's status is not 0. Responses from the builder hold only units with status
                // 0.
                if (SkuUnitResults.Length == 0)
                {
                    return SkuId.Coins;
                }

                var first = SkuUnitResults.First();
                return first.RewardResult.StatusCode == 0 ? first.SkuUnit.skuId : SkuId.Coins;
            }
        }
    }
}
