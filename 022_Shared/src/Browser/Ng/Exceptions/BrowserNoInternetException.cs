/*
 * Browser exception carrying a fixed message about a missing connection.
 */
namespace Browser.Ng.Exceptions
{
    public class BrowserNoInternetException : BrowserException
    {
        public BrowserNoInternetException() : base("no connection for the browser's page")
        {
        }
    }
}
