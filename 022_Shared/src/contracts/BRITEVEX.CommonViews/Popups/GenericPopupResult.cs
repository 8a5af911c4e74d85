/*
 * Names a generic popup outcome: FirstButton 0, SecondButton 1, CloseButton 2; Yes, Ok and Left
 * equal FirstButton, Skip equals CloseButton.
 */
namespace BRITEVEX.CommonViews.Popups
{
    public enum GenericPopupResult
    {
        FirstButton,
        SecondButton,
        CloseButton,
        Skip = CloseButton,
        Result2 = SecondButton,
        Yes = FirstButton,
        Ok = FirstButton,
        Left = FirstButton
    }
}
