using System;
using Browser.Ng.Dialogs;

namespace Browser.Ng
{
    /// <summary>
    /// The platform's in-app browser: makes a dialog that shows a web page over the game (the device's web view).
    /// </summary>
    public interface IBrowserPlatformServices
    {
        /// <summary>
        /// A dialog that loads <paramref name="url"/>; a page not loaded within <paramref name="timeout"/> shows the
        /// retry message of <paramref name="messages"/>. The dialog shows once Show is called.
        /// </summary>
        IBrowserDialog CreateBrowserDialog(string url, TimeSpan timeout, DialogMessages messages);
    }
}
