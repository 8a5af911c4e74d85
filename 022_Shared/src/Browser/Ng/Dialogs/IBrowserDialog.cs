using System;
using Evtero;
using Browser.Ng.Models;

namespace Browser.Ng.Dialogs
{
    /// <summary>An in-app browser shown as a dialog over the game, in Bounds (at most MaxSize), dimming what is behind by Dim.</summary>
    public interface IBrowserDialog
    {
        /// <summary>Raised when the dialog closes by itself (the user closed it), not by Close.</summary>
        event Action Closed;

        /// <summary>The browser inside the dialog.</summary>
        IBrowserControl Control { get; }

        /// <summary>The largest size the dialog can take (the screen's).</summary>
        Size MaxSize { get; }

        Rectangle Bounds { get; set; }

        /// <summary>How dark what is behind the dialog is shown, 0 (not at all) to 1.</summary>
        float Dim { get; set; }

        void Show();

        void Close();
    }
}
