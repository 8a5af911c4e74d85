/*
 * Platform factory that creates a browser dialog for a URL, a timeout and messages.
 */
using System;
using Browser.Ng.Dialogs;

namespace Browser.Ng
{
    public interface IBrowserPlatformServices
    {
        IBrowserDialog CreateBrowserDialog(string url, TimeSpan timeout, DialogMessages messages);
    }
}
