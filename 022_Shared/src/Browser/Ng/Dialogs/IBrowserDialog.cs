/*
 * Contract for an in-app browser dialog: its control, its size limit, bounds and dim level, show
 * and close, and a closed event.
 */
using System;
using Evtero;
using Browser.Ng.Models;

namespace Browser.Ng.Dialogs
{
    public interface IBrowserDialog
    {
        event Action Closed;

        IBrowserControl Control { get; }

        Size MaxSize { get; }

        Rectangle Bounds { get; set; }

        float Dim { get; set; }

        void Show();

        void Close();
    }
}
