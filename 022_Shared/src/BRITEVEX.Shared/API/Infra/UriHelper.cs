/*
 * Appends one escaped query parameter, using ? when the URI has none yet and & otherwise. Booleans
 * become lowercase words and other values become invariant-culture strings. Example: "a?x=1" with
 * b and true gives "a?x=1&b=true".
 */
using System;
using System.Globalization;

namespace BRITEVEX.Shared.API.Infra
{
    public static class UriHelper
    {
        public static string AddQueryParam(this string uri, string name, object value)
        {
            var text = value is bool boolValue ? (boolValue ? "true" : "false") : Convert.ToString(value, CultureInfo.InvariantCulture) ?? string.Empty;
            return uri + (uri.Contains("?") ? "&" : "?") + Uri.EscapeDataString(name) + "=" + Uri.EscapeDataString(text);
        }

        public static string AddQueryParam(this string baseUri, string path, string name, object value)
        {
            return (baseUri + path).AddQueryParam(name, value);
        }
    }
}
