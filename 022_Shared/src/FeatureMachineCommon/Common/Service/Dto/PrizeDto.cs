/*
 * A prize as received; skuId is cast to SkuId when the model is built.
 */
using System;

namespace BRITEVEX.FeatureMachineCommon.Common.Service.Dto
{
    public class PrizeDto
    {
        public String name;
        public Int32 skuId;
        public PrizeDataDto prizeData;
        public Int32 winLineId;
        public Int32 multiplier;
    }
}
