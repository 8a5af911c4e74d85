/*
 * A FacebookException subtype that only forwards a message to its base constructor.
 */
namespace Facebook.Common.Exceptions
{
    public class FacebookUserCancelledException : FacebookException
    {
        public FacebookUserCancelledException (string message) : base(message)
        {
        }
    }
}
