namespace BRITEVEX.CommonViews.Popups
{
    public enum GenericPopupResult
    {
        FirstButton,
        SecondButton,
        CloseButton
    }
}
