/*
 * Turns an exception into a URL-encoded string holding its cleaned stack trace.
 */
using Core.Http;
using System;
using XLog;

namespace BRITEVEX.Analytics.EventStreaming
{
    public static class ESUtils
    {
        public static string WrapError(Exception error)
        {
            return UriUtil.Encode(error.ToString().CleanStackTrace());
        }
    }
}
