/*
 * Splits text with a regex; the default pattern is a capture group, so separators stay in the
 * result: "a b" gives "a", " ", "b".
 */
using System;
using System.Text.RegularExpressions;

namespace Evtero.TextUtils
{
    public class StringTokenizer
    {
        private readonly Regex _regex;

        public StringTokenizer()
            : this(@"(\r\n|\s)")
        {
        }

        public StringTokenizer(string pattern)
        {            
            _regex = new Regex(pattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);
        }

        public string[] Tokenize(string text)
        {
            return this._regex.Split(text);
        }
    }
}
