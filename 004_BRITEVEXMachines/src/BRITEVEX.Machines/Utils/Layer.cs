namespace BRITEVEX.Machines.Utils
{
    // values chosen: no file of the sources gives them
    public enum Layer
    {
        ReelContainer = 0,
        Jackpot = 1,
        BottomPanel = 2,
        Cashback = 3,
        TopMost = 4,
        FeatureTopMost = 5,
        BottomPanelNotification = 6,
        LeftBar = 7,
        Notification = 8,
        NotificationTopMost = 9,
        Popups = 10,
        FreeSpinIntro = 11
    }
}
