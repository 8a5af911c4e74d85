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
        DoNotHideOthers = None,
        // The names RafflesMainScreenView and RafflesResultsPopup (another version) give: a full screen that opens
        // as it is (no fade or scale in) and hides what is behind it (the snapshot of the back) while it is shown.
        OpeningInactivated = None,
        AutoHiding = Snapshot,
        // The names RulesPopupCommandBuilder (another version) gives: the rules popup hides what is behind it once
        // shown (the snapshot of the back), and asks nothing more of the context (it stays as it is).
        HideOnStart = Snapshot,
        ReleaseContext = None,
        // The names the BO-8694 RafflesResultsPopup gives: it opens over the raffles screen, which stays (the built
        // context closes nothing below a popup and has no close-the-others step), so both ask for no other behaviour.
        CloseAllPopups = None,
        NotCloseBelow = None,
        // The names RafflesScreenController's error popup gives: it hides what is behind it (the snapshot of the back);
        // the built context closes nothing below a popup, so closing the current one asks for no other behaviour.
        ClearView = Snapshot,
        CloseCurrent = None
    }
}
