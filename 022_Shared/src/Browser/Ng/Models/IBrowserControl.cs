/*
 * Browser control exposing a navigating event with a handled flag and a navigated event with the
 * URL.
 */
using System;

namespace Browser.Ng.Models
{
    public interface IBrowserControl
    {
        event Action<NavigatingEventArgs> UrlNavigating;

        event Action<string> UrlNavigated;
    }
}
