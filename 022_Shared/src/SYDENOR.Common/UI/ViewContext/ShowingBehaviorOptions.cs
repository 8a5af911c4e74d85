/*
 * Flag set of Fade (1), Scale (2) and Snapshot (4), which combine with bitwise OR.
 */
using System;

namespace SYDENOR.Common.UI.ViewContext
{
    [Flags]
    public enum ShowingBehaviorOptions
    {
        None = 0,
        Fade = 1,
        Scale = 2,
        Snapshot = 4,
        FadeIn = Fade,
        /// <summary>
        /// Many aliases equal None (0), so they add no bit, and HasFlag with any of them returns
        /// true.
        /// </summary>
        DoNotHideOthers = None,
        OpeningInactivated = None,
        AutoHiding = Snapshot,
        HideOnStart = Snapshot,
        ReleaseContext = None,
        CloseAllPopups = None,
        NotCloseBelow = None,
        ClearView = Snapshot,
        CloseCurrent = None
    }
}
