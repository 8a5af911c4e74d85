/*
 * Keeps a protocol version string that starts as "1" and is rebuilt from a key/value map. The
 * previous string is written first under betSystemVersion, then each pair follows as key:value,
 * all joined by underscores.
 */
using System.Collections.Generic;
using System.Text;
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Machines.Slots.Games.Common.ProtocolVersionProvider
{
    public class ProtocolVersionProvider : IProtocolVersionTarget, IProtocolVersionSource
    {
        private  const string Formatter  = "{0}{1}{2}";
        private const string ParamsDelimeter = "_";
        private const string ValueDelimeter = ":";
        private const string BetSystemVersion = "betSystemVersion";
        
        private const int DefaultVersion = 1;

        private string _version;

        public ProtocolVersionProvider()
        {
            _version = string.Format("{0}", DefaultVersion);
        }

        /// <summary>
        /// Null or empty input leaves the version unchanged. Example from the initial state with {
        /// a: 2, b: 5 }: "betSystemVersion:1_a:2_b:5". Pairs follow the dictionary's enumeration
        /// order, and a second call embeds the whole earlier string after betSystemVersion.
        /// </summary>
        public void SetProtocolVersion(IReadOnlyDictionary<string, int> source)
        {
            if (source != null && source.Count > 0)
            {
                var sb = new StringBuilder(100);
                WriteBetSystemVersion(sb);
                var index = 0;
                var count = source.Count - 1;
                foreach (var item in source)
                {
                    sb.AppendFormat(Formatter, item.Key, ValueDelimeter, item.Value);
                    // The delimiter goes after every pair except the last, so the result never
                    // ends with an underscore.
                    if (index < count)
                    {
                        sb.Append(ParamsDelimeter);
                    }
                    index++;
                }

                _version = sb.ToString();
            }
        }
        
        private void WriteBetSystemVersion(StringBuilder sb)
        {
            sb.AppendFormat(Formatter, BetSystemVersion, ValueDelimeter, _version);
            sb.Append(ParamsDelimeter);
        }
        
        public string GetProtocolVersion()
        {
            return _version;
        }
    }
}
