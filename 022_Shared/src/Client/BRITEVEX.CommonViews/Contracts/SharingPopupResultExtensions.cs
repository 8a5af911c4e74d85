namespace BRITEVEX.CommonViews.Contracts
{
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
