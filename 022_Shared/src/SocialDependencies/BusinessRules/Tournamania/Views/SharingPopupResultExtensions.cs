namespace BRITEVEX.Shared.Tournamania.Views
{
    // Names the machines' popups of other versions give these results (LucyOnReelsPromotionPopup/Component):
    // confirming the share is CloseAndShare, cancelling (closed without sharing) is Close.
    public static class SharingPopupResultExtensions
    {
        extension(SharingPopupResult)
        {
            public static SharingPopupResult Confirm => SharingPopupResult.CloseAndShare;

            public static SharingPopupResult Cancel => SharingPopupResult.Close;
        }
    }
}
