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
        // The names RafflesGotTicketsPopup (another version) gives: it fades in over the others, which stay shown
        // (hiding the others is the snapshot of the back, which it does not ask for).
        FadeIn = Fade,
        DoNotHideOthers = None
    }
}
