/*
 * Pairs a SKU id with an optional data payload.
 */
using SYDENOR.Common.Model;

namespace BRITEVEX.BoardGame.API.Model.Reward {
    public class BoardRewardSkuModel {
        public readonly SkuId Id;
        public readonly BoardRewardSkuDataBase SkuData;

        public BoardRewardSkuModel(SkuId id, BoardRewardSkuDataBase skuData) {
            Id = id;
            SkuData = skuData;
        }

        /// <summary>
        /// Uses as, so a payload of another type, or a null one, returns null rather than throwing.
        /// </summary>
        public TData GetData<TData>() where TData : BoardRewardSkuDataBase {
            return SkuData as TData;
        }
    }
}
