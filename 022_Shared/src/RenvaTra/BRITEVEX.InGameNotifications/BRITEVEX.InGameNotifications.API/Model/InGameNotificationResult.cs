namespace BRITEVEX.InGameNotifications.API.Model
{
    public enum InGameNotificationResult
    {
        Nothing,

        Shown,

        ButtonClicked
    }
}
