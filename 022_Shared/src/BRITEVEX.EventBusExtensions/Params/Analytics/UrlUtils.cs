/*
 * Adds one query parameter to a URL string, choosing where to insert it from the URL's existing
 * '?' or '#'.
 */
namespace BRITEVEX.EventBusExtensions.Params.Analytics {
    public static class UrlUtils {
        /// <summary>
        /// Example: key r and value 7 turn "a/p?x=1" into "a/p?r=7&amp;x=1", and turn "a/p#top"
        /// into "a/p?r=7#top". Replace acts on every matching character.
        /// </summary>
        public static string AddParamToUrl(string url, string paramKey, string paramValue) {
            var linkWithRef = url;

            //query parameters
            if (linkWithRef.IndexOf("?") > -1)
                linkWithRef = linkWithRef.Replace("?", "?" + paramKey + "=" + paramValue + "&");

            else if (linkWithRef.IndexOf("#") > -1)
                linkWithRef = linkWithRef.Replace("#", "?" + paramKey + "=" + paramValue + "#");

            else
                linkWithRef = linkWithRef + "?" + paramKey + "=" + paramValue;

            return linkWithRef;
        }
    }
}
