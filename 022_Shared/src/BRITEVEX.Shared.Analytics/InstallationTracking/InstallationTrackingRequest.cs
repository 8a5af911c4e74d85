/*
 * Collects the string fields of an installation tracking request in a dictionary and copies them
 * into a UniformRequest when the request is sent.
 */
using System.Collections.Generic;
using System.Linq;
using SYDENOR.Common.Dal.Model.UniformRequest;

namespace BRITEVEX.Shared.Analytics.InstallationTracking
{
    public class InstallationTrackingRequest
    {
        private readonly Dictionary<string, string> _entries = new Dictionary<string, string>();

        public string GetField(string key)
        {
            return _entries.TryGetValue(key, out var value) ? value : null;
        }

        public void SetField(string key, string value)
        {
            // Null or empty values are skipped, so they never clear a value already stored under
            // that key.
            if (!string.IsNullOrEmpty(value))
            {
                _entries[key] = value;
            }
        }
        
        /// <summary>
        /// Returns a copy of the keys, so later SetField calls do not change it.
        /// </summary>
        public IList<string> GetAllKeys() => _entries.Keys.ToArray();

        public UniformRequest ToUniformRequest()
        {
            var uniformRequest = new UniformRequest();
            foreach (var entry in _entries)
            {
                uniformRequest.WithField(entry.Key, entry.Value);
            }

            return uniformRequest;
        }
    }
}
