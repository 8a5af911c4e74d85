/*
 * Builds one comma-separated "key:value" string from chained tag calls. For example, tags a=1 and
 * b=2 give "a:1,b:2".
 */
using System.Collections.Generic;

namespace BRITEVEX.Analytics.EventStreaming.Events
{
    public class DynamicEventData
    {
        private readonly Dictionary<string, string> _fields = new Dictionary<string, string>();

        public DynamicEventData WithTag(string tag, string value)
        {
            // Dictionary.Add throws when the same tag is given twice.
            _fields.Add(tag, value);

            return this;
        }

        public string Build()
        {
            string str = string.Empty;
            // With no tags, Build returns an empty string.
            if (_fields.Count > 0)
            {
                foreach (var pair in _fields)
                {
                    if (str != string.Empty)
                        str += ",";
      
                    str += pair.Key + ":" + pair.Value;
                }
            }

            return str;
        }
    }
}
