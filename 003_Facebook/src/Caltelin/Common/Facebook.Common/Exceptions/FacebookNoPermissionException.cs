/*
 * Exception carrying the permission names involved. Its message joins them with commas, so "email"
 * and "user_likes" read "email,user_likes".
 */
using System.Collections.Generic;

namespace Facebook.Common.Exceptions
{
    public class FacebookNoPermissionException : FacebookException
    {
        public IEnumerable<string> Permissions { get; private set; }
        public FacebookNoPermissionException(params string[] permissions) : base(string.Join(",", permissions))
        {
            Permissions = permissions;
        }
    }
}
