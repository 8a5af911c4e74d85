/*
 * Feature trigger record, read and written through NreFeatureTriggerConverter, that is also an
 * IEqualityComparer of its own type; as a comparer it uses only its two arguments and never its
 * own fields.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using BRITEVEX.GameNRE.Model.Converters;

namespace BRITEVEX.GameNRE.Model
{
    [JsonConverter(typeof(NreFeatureTriggerConverter))]
    public class NreFeaturesTrigger : IEqualityComparer<NreFeaturesTrigger>
    {
        public int TriggerId;
        public string TriggerType;
        public FeaturesType WinType;
        public object[] Values;
        public int TargetId;
        public string TargetType;

        /// <summary>
        /// Values is not compared, so triggers that differ only in Values count as equal.
        /// </summary>
        public bool Equals(NreFeaturesTrigger x, NreFeaturesTrigger y)
        {
            return x.TriggerId == y.TriggerId
                   && x.TriggerType == y.TriggerType
                   && x.WinType == y.WinType
                   && x.TargetId == y.TargetId
                   && x.TargetType == y.TargetType;
        }

        /// <summary>
        /// WinType is also left out here, which keeps equal triggers hashing alike; TriggerType and
        /// TargetType must be non-null, since GetHashCode is called on them.
        /// </summary>
        public int GetHashCode(NreFeaturesTrigger obj)
        {
            var id = obj.TriggerId.GetHashCode();
            var type = obj.TriggerType.GetHashCode();
            var target = obj.TargetId.GetHashCode();
            var targetType = obj.TargetType.GetHashCode();

            return id ^ type ^ target ^ targetType;
        }
    }
}
