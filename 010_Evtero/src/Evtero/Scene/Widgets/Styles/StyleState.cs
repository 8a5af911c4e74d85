/*
 * Flag set of style states; Enabled | On gives 3.
 */
using System;

namespace Evtero.Scene.Widgets.Styles
{
    [Flags]
    public enum StyleState
    {
        None = 0,
        Enabled = 1,
        On = 2
    }
}
