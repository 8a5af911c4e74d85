namespace Browser.Ng.Exceptions
{
    /// <summary>The in-app browser's page could not be reached: the device has no connection.</summary>
    public class BrowserNoInternetException : BrowserException
    {
        public BrowserNoInternetException() : base("no connection for the browser's page")
        {
        }
    }
}
