using System.Linq;
using System.Threading.Tasks;
using Facebook.Common.Model;

namespace Facebook.Common
{
    /// <summary>
    /// The later SDK wrapper's sign-in, which hands back the signed-in user (ReloginExecutor's
    /// Authenticate(permissions, ignoreCachedToken)), over this generation's IFacebook. This generation's
    /// Authenticate renews an open session's token, so a sign-in that ignores the cached token always goes through it;
    /// one that may take the cached token reads the user straight away when the open session already holds every
    /// permission asked for.
    /// </summary>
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
