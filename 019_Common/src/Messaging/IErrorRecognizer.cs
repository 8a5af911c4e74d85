/*
 * Declares mapping a messaging exception to a result carrying a fatal flag.
 */
namespace Messaging
{
    public interface IErrorRecognizer
    {
        CategorizeResult Categorize(MessagingException messagingException);
    }
}
