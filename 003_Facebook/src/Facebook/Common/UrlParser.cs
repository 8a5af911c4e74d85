/*
 * Extracts key/value pairs from a URL's query or fragment into a dictionary. The parsed text
 * starts after the first '?' or '#' and ends at the next '#' or at the end of the string. For
 * "cb#access_token=a%20b&e=5", the map holds access_token "a b" and e "5".
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Facebook.Common
{
    public class UrlParser
    {
        private readonly string _query;
        private readonly Dictionary<string, string> _map;

        public UrlParser(string url)
        {
            var start = url.IndexOfAny(new[] { '?', '#' });
            if (start != -1)
            {
                var end = url.IndexOf("#", start + 1);
                if (end == -1)
                    end = url.Length;
                
                _query = url.Substring(start + 1, end - start - 1);
            }

            // With no '?' or '#', Pairs is an empty dictionary rather than null.
            if (_query == null)
            {
                _map = new Dictionary<string, string>();
                return;
            }

            var subSplits = _query.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries);
            _map = new Dictionary<string, string>();
            foreach (var s in subSplits)
            {
                // The value is only the text before any second '='; a later duplicate key
                // overwrites an earlier one, and a key without '=' maps to an empty string.
                var parts = s.Split('=');
                _map[Uri.UnescapeDataString(parts[0])] = parts.Length > 1 ? Uri.UnescapeDataString(parts[1]) : string.Empty;
            }
        }

        public Dictionary<string, string> Pairs
        {
            get { return _map; }
        }
    }
}
