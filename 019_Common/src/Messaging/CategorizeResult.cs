namespace Messaging
{
    /// <summary>A connection error as the recognizer sees it: the exception to report, and whether it is fatal
    /// (reconnecting will not help, e.g. the session is not authorized).</summary>
    public sealed class CategorizeResult
    {
        public CategorizeResult(MessagingException exception, bool isFatal)
        {
            Exception = exception;
            IsFatal = isFatal;
        }

        public MessagingException Exception { get; }

        public bool IsFatal { get; }
    }
}
