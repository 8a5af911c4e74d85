namespace BRITEVEX.InGameNotifications.API.Model
{
    public enum InGameNotificationResult
    {
        Nothing,

        Shown,

        ButtonClicked,

        // The player took the notification's offer (its button), as MachineUnlockedNotificationController names it.
        Accept = ButtonClicked,

        // The notification was shown, as XInRowPopupComponentBase names it.
        Displayed = Shown,

        // InGameNotificationView's answers: the player touched the notification, or it went away untouched.
        UserInteraction = ButtonClicked,
        NoInteraction = Shown,
        // The notification went away after its showing, as TournamaniaWinMonitorController names it.
        Closed = Shown
    }
}
