/*
 * Booster lookup request with sku ids in one string, and the string-keyed response whose
 * ServiceMessage is always null. Each per-booster record holds its type, an error code and extra
 * values.
 */
using System.Collections.Generic;
using BRITEVEX.Shared.API.Infra;

namespace BRITEVEX.Shared.API.Model.Payments
{
    public class GetBoostersRequest : AuthenticatedRequestBase
    {
        public string skuIds;
    }

    public class BoostersDto : Dictionary<string, BoosterInfo>, SYDENOR.Common.Dal.Model.IPlainResponse
    {
        public SYDENOR.Common.Dal.Model.ServiceMessage ServiceMessage
        {
            get { return null; }
        }
    }

    public class BoosterInfo
    {
        public BRITEVEX.Shared.Boosters.Models.BoosterTypes skuId;
        public AdditionalData additionalData;
        public int errorCode;
    }

    public class AdditionalData
    {
        public double multiplier;
        public long timeToFinish;
        public int levelLastDigit;
    }
}
