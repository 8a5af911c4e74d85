/*
 * Immutable result of categorizing a messaging error: the exception and whether it is fatal.
 */
namespace Messaging
{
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
