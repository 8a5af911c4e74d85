/*
 * Popup result with only Close 0 and CloseAndShare 1; fifteen other names alias these two, so a
 * switch cannot list two aliases as separate cases, since they are the same constant.
 */
namespace BRITEVEX.Shared.Tournamania.Views
{
    public enum SharingPopupResult
    {
        Close,

        CloseAndShare,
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
        Yes = CloseAndShare,
        No = Close,
        Claim = CloseAndShare
    }
}
