/*
 * Browser exception carrying a fixed message that the player closed the browser.
 */
namespace Browser.Ng.Exceptions
{
    public class BrowserUserCancelledException : BrowserException
    {
        public BrowserUserCancelledException() : base("the player closed the browser")
        {
        }
    }
}
