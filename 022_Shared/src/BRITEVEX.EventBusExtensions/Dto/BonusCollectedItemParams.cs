/*
 * Carries a collected bonus item's result text and its SkuId.
 */
using SYDENOR.Common.Model;

namespace BRITEVEX.EventBusExtensions.Dto {
    public class BonusCollectedItemParams {
        public string Result;
        public SkuId SkuId;
    }
}
