/*
 * Request and response bodies for registration: a Facebook access token, a One access token, or
 * mobile device identifiers. Android and Apple requests add their own ids, while the Windows
 * request adds none. Each registration returns a login token for the later login call.
 */
namespace BRITEVEX.Shared.UserService.Api.Dto
{
    public class RegisterFbRequest
    {
        public string facebookAccessToken;
    }

    public class RegisterMobileRequest
    {
        public string clientTypeName;
        public string appsflyerId;
        public string guid;
        public string idForAdvertiser;
        public string udid;
    }

    public class RegisterAndroidRequest : RegisterMobileRequest
    {
        public string androidId;
        public string serialNumber;
    }

    public class RegisterAppleRequest : RegisterMobileRequest
    {
        public string idForVendor;
        public string macAddress;
    }

    public class RegisterWindowsRequest : RegisterMobileRequest
    { }

    public class RegisterOneRequest
    {
        public string accessToken;
    }

    public class RegisterResponse
    {
        public string loginToken;
    }
}
