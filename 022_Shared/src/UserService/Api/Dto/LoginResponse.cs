/*
 * JSON bodies for login and token refresh. Both requests share client type, version, time zone and
 * extra data, plus one token each, and both responses return session and refresh tokens.
 */
using System.Collections.Generic;

namespace BRITEVEX.Shared.UserService.Api.Dto
{
    public class LoginServiceRequest
    {
        public string clientType;
        public string clientVersion;
        public string timeZone;
        public Dictionary<string, string> additionalData;
    }

    public class LoginRequest : LoginServiceRequest
    {
        public string loginToken;
    }

    public class RefreshRequest : LoginServiceRequest
    {
        public string refreshToken;
    }

    public class LoginResponse
    {
        public string sessionToken;
        public string refreshToken;
    }

    public class RefreshResponse : LoginResponse
    { }
}
