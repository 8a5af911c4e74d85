/*
 * Exception that carries only a message, passed unchanged to FacebookException.
 */
namespace Facebook.Common.Exceptions
{
    public class FacebookUserChangedException : FacebookException
    {
        public FacebookUserChangedException(string message) : base(message)
        {
        }
    }
}
