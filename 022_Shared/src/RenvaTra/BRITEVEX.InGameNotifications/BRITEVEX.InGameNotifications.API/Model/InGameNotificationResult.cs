/*
 * Three values: Nothing 0, Shown 1, ButtonClicked 2. Closed, NoInteraction and Displayed all equal
 * Shown.
 */
namespace BRITEVEX.InGameNotifications.API.Model
{
    public enum InGameNotificationResult
    {
        Nothing,

        Shown,

        ButtonClicked,
        Accept = ButtonClicked,
        Displayed = Shown,
        UserInteraction = ButtonClicked,
        NoInteraction = Shown,
        Closed = Shown
    }
}
