namespace BRITEVEX.Shared.Tournamania.Views
{
    public static class SharingPopupResultExtensions
    {
        extension(SharingPopupResult)
        {
            public static SharingPopupResult Confirm => SharingPopupResult.CloseAndShare;

            public static SharingPopupResult Cancel => SharingPopupResult.Close;
        }
    }
}
