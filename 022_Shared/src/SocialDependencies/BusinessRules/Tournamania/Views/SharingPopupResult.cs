namespace BRITEVEX.Shared.Tournamania.Views
{
    public enum SharingPopupResult
    {
        Close,

        CloseAndShare
    }
}
