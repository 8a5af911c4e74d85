namespace BRITEVEX.Shared.Payments.View
{
    public enum LobbyPopupViewType
    {
        Internal,
        External
    }
}
