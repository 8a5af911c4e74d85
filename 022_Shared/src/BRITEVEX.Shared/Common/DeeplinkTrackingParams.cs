/*
 * Captures a deep link's target, raw link and query parameters for tracking. Parameters can be
 * added after construction, and ExtendWith returns the same instance for chaining.
 */
using System.Collections.Generic;
using BRITEVEX.Shared.Deeplinking;

namespace BRITEVEX.Shared.Common
{
    public class DeeplinkTrackingParams
    {
        public DeeplinkTrackingParams(DeeplinkTargetType target, IDictionary<string, string> parameters, string link)
        {
            Target = target;
            Link = link;
            // The caller's dictionary is copied, so later edits on either side stay separate. Null
            // becomes an empty dictionary.
            Params = parameters != null ? new Dictionary<string, string>(parameters) : new Dictionary<string, string>();
        }

        public DeeplinkTargetType Target { get; }

        public string Link { get; }

        public Dictionary<string, string> Params { get; }

        public DeeplinkTrackingParams ExtendWith(string key, string value)
        {
            // Overwrites an existing key instead of throwing, and mutates this instance rather
            // than creating a copy.
            Params[key] = value;
            return this;
        }
    }
}
