using System;
using System.Globalization;

namespace BRITEVEX.Shared.API.Infra
{
    // Adds a query parameter to an address (LobbyApi's calls): "?" for the first, "&" after; values escaped,
    // booleans as true/false, numbers in the invariant culture.
    public static class UriHelper
    {
        public static string AddQueryParam(this string uri, string name, object value)
        {
            var text = value is bool flag ? (flag ? "true" : "false") : Convert.ToString(value, CultureInfo.InvariantCulture) ?? string.Empty;
            return uri + (uri.Contains("?") ? "&" : "?") + Uri.EscapeDataString(name) + "=" + Uri.EscapeDataString(text);
        }

        // The address of a method under a base address, with a first parameter.
        public static string AddQueryParam(this string baseUri, string path, string name, object value)
        {
            return (baseUri + path).AddQueryParam(name, value);
        }
    }
}
