/*
 * Parses query strings into key-value dictionaries and wraps URL decoding, encoding and
 * absolute-URL checks from System.Net and System.Uri. ParseQueryString calls Decode on each key
 * and value when urlDecode is set.
 */
using System;
using System.Collections.Generic;
using System.Net;

namespace Core.Http
{
    public static class UriUtil
    {
        public static Dictionary<string, string> ParseQueryString(string query, bool urlDecode = true)
        {
            var result = new Dictionary<string, string>();
            if (string.IsNullOrEmpty(query))
            {
                return result;
            }

            // Only the text after the first '?' is parsed. A string containing "://" but no '?' is
            // a URL without a query and yields an empty result. Any other string is parsed whole
            // as a bare query.
            int start = query.IndexOf('?');
            if (start >= 0)
            {
                query = query.Substring(start + 1);
            }
            else if (query.Contains("://"))
            {
                return result;
            }

            int fragment = query.IndexOf('#');
            if (fragment >= 0)
            {
                query = query.Substring(0, fragment);
            }

            foreach (var pair in query.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                string key = eq < 0 ? pair : pair.Substring(0, eq);
                string value = eq < 0 ? string.Empty : pair.Substring(eq + 1);
                if (urlDecode)
                {
                    key = Decode(key);
                    value = Decode(value);
                }
                // Empty keys are dropped after decoding, and a repeated key keeps its last value.
                // For example, "?a=1&=2&b&a=3#x" loses "#x" and gives a="3" and b="".
                if (key.Length > 0)
                {
                    result[key] = value;
                }
            }
            return result;
        }

        public static string Decode(string value)
        {
            return value == null ? null : WebUtility.UrlDecode(value);
        }

        public static string Encode(string value, bool forUrl = true)
        {
            if (value == null)
            {
                return null;
            }
            // EscapeDataString writes a space as %20, while WebUtility.UrlEncode writes it as '+'.
            return forUrl ? Uri.EscapeDataString(value) : WebUtility.UrlEncode(value);
        }

        public static bool IsValidUrl(string url)
        {
            // Relative strings fail TryCreate, and absolute URIs whose Host is empty are rejected
            // as well.
            return Uri.TryCreate(url, UriKind.Absolute, out var uri) && !string.IsNullOrEmpty(uri.Host);
        }
    }
}
