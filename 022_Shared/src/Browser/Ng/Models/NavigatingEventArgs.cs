namespace Browser.Ng.Models
{
    /// <summary>A url the browser is about to go to; Handled set by a handler keeps the browser where it is.</summary>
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
