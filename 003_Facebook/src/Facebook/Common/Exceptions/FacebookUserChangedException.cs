namespace Facebook.Common.Exceptions
{
    /// <summary>
    /// A Facebook call answered for another user than the one the app signed in (the device's Facebook user changed);
    /// the wrap-exception decorators raise the social network's UserChanged on it.
    /// </summary>
    public class FacebookUserChangedException : FacebookException
    {
        public FacebookUserChangedException(string message) : base(message)
        {
        }
    }
}
