namespace Browser.Ng.Exceptions
{
    /// <summary>The player closed the in-app browser before its page was done.</summary>
    public class BrowserUserCancelledException : BrowserException
    {
        public BrowserUserCancelledException() : base("the player closed the browser")
        {
        }
    }
}
