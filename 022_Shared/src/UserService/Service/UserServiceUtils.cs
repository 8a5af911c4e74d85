/*
 * Builds the headers shared by all user service addresses: a fresh dictionary on each call,
 * holding only a User-Agent header.
 */
using System.Collections.Generic;

namespace BRITEVEX.Shared.UserService.Service
{
    public static class UserServiceUtils
    {
        public static Dictionary<string, string> CreateDefaultHeaders()
        {
            Dictionary<string, string> headers = new Dictionary<string, string>
            {
                { "User-Agent", "platform" }
            };

            return headers;
        }
    }
}
