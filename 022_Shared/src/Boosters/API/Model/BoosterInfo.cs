/*
 * Wire shapes for booster state: a string-keyed map of booster entries, each holding a type, an
 * error code and multiplier or timing data from a shared base.
 */
using Newtonsoft.Json;
using SYDENOR.Common.Dal.Model;
using System.Collections.Generic;

namespace BRITEVEX.Boosters.API.Model
{
    public class BoostersDto : Dictionary<string, BoosterInfo>, IPlainResponse
    {
        public ServiceMessage ServiceMessage
        {
            // Always null, so this response never carries a service message.
            get { return null; }
        }
    }

    public class BoosterInfo
    {
        public BoosterType skuId;
        public AdditionalData additionalData;
        public int errorCode;
    }

    public abstract class BoostersDataBase
    {
        public double multiplier;
        public Dictionary<int, double> levelLastDigitToMultipliers;
    }

    public class AdditionalData : BoostersDataBase
    {
        public long timeToFinish;
        public int group_id;
    }

    public class BoostersData : BoostersDataBase
    {
        public double duration;
    }
}
