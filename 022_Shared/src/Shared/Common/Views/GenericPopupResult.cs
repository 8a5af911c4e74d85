/*
 * Two-button popup result: FirstButton 0 and SecondButton 1.
 */
namespace BRITEVEX.Shared.Common.Views
{
    public enum GenericPopupResult
    {
        FirstButton,

        SecondButton,
    }
}
