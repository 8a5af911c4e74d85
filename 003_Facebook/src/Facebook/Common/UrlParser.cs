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

            if (_query == null)
            {
                _map = new Dictionary<string, string>();
                return;
            }

            var subSplits = _query.Split('&');
            _map = subSplits.ToDictionary(s => Uri.UnescapeDataString(s.Split('=')[0]),
                                       s => Uri.UnescapeDataString(s.Split('=')[1]));
        }

        public Dictionary<string, string> Pairs
        {
            get { return _map; }
        }
    }
}
