namespace BRITEVEX.CommonViews.Contracts
{
    // Names the machines' popups of other versions give these results: sharing is CloseAndShare, not sharing or
    // cancelling (a popup closed without its share button) is Close. Named here rather than as enum aliases, so the
    // enum's names and ToString stay one per value.
    public static class SharingPopupResultExtensions
    {
        extension(SharingPopupResult)
        {
            public static SharingPopupResult Share => SharingPopupResult.CloseAndShare;

            public static SharingPopupResult NotShare => SharingPopupResult.Close;

            public static SharingPopupResult Cancel => SharingPopupResult.Close;

            public static SharingPopupResult Sharing => SharingPopupResult.CloseAndShare;
        }
    }
}
