namespace BRITEVEX.Shared.Tournamania.Views
{
    public enum SharingPopupResult
    {
        Close,

        CloseAndShare,

        // The names the machines' scatter and free-spins popups give: closed with sharing asked, or closed plainly.
        Share = CloseAndShare,
        Confirm = CloseAndShare,
        Ok = Close,
        Cancel = Close,
        Cancelled = Close,
        Shared = CloseAndShare,
        ShareAndClose = CloseAndShare,
        Sharing = CloseAndShare,
        Show = CloseAndShare,
        NoShow = Close,
        ShareResult = CloseAndShare,
        ShareClick = CloseAndShare,
        // WitchyWins' scatter game popup: closed with sharing asked, or closed plainly.
        Yes = CloseAndShare,
        No = Close,
        // TournamaniaWinMonitorController: the won prize claimed with its share box checked (the win is then shared).
        Claim = CloseAndShare
    }
}
