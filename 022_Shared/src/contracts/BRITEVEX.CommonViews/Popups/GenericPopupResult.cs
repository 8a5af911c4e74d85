namespace BRITEVEX.CommonViews.Popups
{
    public enum GenericPopupResult
    {
        FirstButton,
        SecondButton,
        CloseButton,
        // the name GenericBonusRestorePopup (another version) gives the close button's and the back key's result
        Skip = CloseButton,
        // the name SessionsKilledPopup (another version) gives the result it closes with when it is taken down to be shown
        // again (CloseWithResult); its one button answers FirstButton
        Result2 = SecondButton,
        // the name BlockedRequestController (another version) gives the answer of the popup's one (first) button
        Yes = FirstButton,
        // the name ManualExitComponent gives the answer of a two-button popup's first (ok) button
        Ok = FirstButton,
        // the name FacebookLoginController gives the answer of the login error popup's (left, first) button
        Left = FirstButton
    }
}
