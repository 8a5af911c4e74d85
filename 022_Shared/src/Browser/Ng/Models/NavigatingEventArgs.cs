/*
 * Navigation event data: the URL is fixed at construction, and handlers can set Handled.
 */
namespace Browser.Ng.Models
{
    public class NavigatingEventArgs
    {
        public NavigatingEventArgs(string url)
        {
            Url = url;
        }

        public string Url { get; private set; }

        public bool Handled { get; set; }
    }
}
