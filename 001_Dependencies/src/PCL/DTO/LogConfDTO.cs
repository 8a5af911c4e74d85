/*
 * Generic configuration shape: service base URL, version, base percent, shared base info and
 * per-event dictionaries.
 */
using System.Collections;
using System.Collections.Generic;

namespace EventStreaming.DTO
{
    public class LogConfig<T> where T : IDictionary
    {
        public string base_url;
        public string version;
        public int base_percent;
        public T base_info;
        public T[] events;
    }
}
