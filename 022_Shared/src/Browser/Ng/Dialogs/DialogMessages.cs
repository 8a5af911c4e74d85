/*
 * Texts for a browser dialog, holding only a retry message.
 */
namespace Browser.Ng.Dialogs
{
    public class DialogMessages
    {
        public string RetryMessage { get; set; }
    }
}
