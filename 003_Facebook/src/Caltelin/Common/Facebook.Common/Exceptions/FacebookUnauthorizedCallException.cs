/*
 * Subtype of FacebookException with no members of its own, only an optional message.
 */
namespace Facebook.Common.Exceptions
{
    public class FacebookUnauthorizedCallException : FacebookException
    {
        public FacebookUnauthorizedCallException()
        {
        }

        public FacebookUnauthorizedCallException(string message) : base(message)
        {
        }
    }
}
