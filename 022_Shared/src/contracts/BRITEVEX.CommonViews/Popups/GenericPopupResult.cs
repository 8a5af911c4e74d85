namespace BRITEVEX.CommonViews.Popups
{
    public enum GenericPopupResult
    {
        FirstButton,
        SecondButton,
        CloseButton,
        // the name GenericBonusRestorePopup (another version) gives the close button's and the back key's result
        Skip = CloseButton
    }
}
