/*
 * Extension that logs in only when needed. A cached session counts when at least one permission is
 * granted and the granted set contains every requested one. An empty request passes that test
 * whenever anything is granted. Otherwise, or when ignoreCachedToken is set, it authenticates;
 * either way it then fetches the user.
 */
using System.Linq;
using System.Threading.Tasks;
using Facebook.Common.Model;

namespace Facebook.Common
{
    public static class FacebookAuthenticationExtensions
    {
        public static async Task<FacebookUser> Authenticate(this IFacebook facebook, string[] permissions, bool ignoreCachedToken)
        {
            permissions = permissions ?? new string[0];

            var granted = facebook.GrantedPermissions;
            var hasCachedSession = granted != null && granted.Length > 0 && permissions.All(granted.Contains);

            if (ignoreCachedToken || !hasCachedSession)
            {
                await facebook.Authenticate(permissions);
            }

            return await facebook.GetMe();
        }
    }
}
