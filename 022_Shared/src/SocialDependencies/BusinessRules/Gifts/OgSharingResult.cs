/*
 * Sharing outcomes: Success 0, SuccessViaDialog 1 and FailedDialogUnavailable 2.
 */
namespace BRITEVEX.Shared.Gifts.Facade
{
    public enum OgSharingResult
    {
        Success,

        SuccessViaDialog,

        FailedDialogUnavailable,
    }
}
