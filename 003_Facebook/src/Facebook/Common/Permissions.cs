/*
 * Permission name constants, plus helpers that split a requested list into read permissions and
 * the publish permission.
 */
using System.Linq;

namespace Facebook.Common
{
    public static class Permissions
    {
        public const string Friends = "user_friends";
        public const string PublicProfile = "public_profile";
        public const string Email = "email";
        public const string Publish = "publish_actions";
        public const string Likes = "user_likes";

        /// <summary>
        /// Keeps input order and duplicates; a null array throws ArgumentNullException from Where.
        /// </summary>
        public static string[] GetRead(string[] permissions)
        {
            return permissions.Where(p => p != Publish).ToArray();
        }

        /// <summary>
        /// Returns publish_actions once for each time it occurs, or an empty array when it is
        /// absent.
        /// </summary>
        public static string[] GetWrite(string[] permissions)
        {
            return permissions.Where(p => p == Publish).ToArray();
        }

        /// <summary>
        /// Always returned without specifying the permission
        /// https://developers.facebook.com/docs/facebook-login/permissions#reference-default
        /// </summary>
        public static readonly string[] Technical = new[] {"installed", "basic_info"};
    }
}
