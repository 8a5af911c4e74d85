using System;

namespace Browser.Ng.Models
{
    /// <summary>The browser of an in-app browser dialog: reports each page it goes to.</summary>
    public interface IBrowserControl
    {
        /// <summary>Raised before the browser goes to a url; a handler that sets Handled keeps it from going there.</summary>
        event Action<NavigatingEventArgs> UrlNavigating;

        /// <summary>Raised with the url of each page the browser went to.</summary>
        event Action<string> UrlNavigated;
    }
}
