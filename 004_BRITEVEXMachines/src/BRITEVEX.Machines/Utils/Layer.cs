namespace BRITEVEX.Machines.Utils
{
    /// <summary>
    /// The slot controller's canvases, by draw order (SlotCanvasInitializationInfoProvider makes a canvas of each, its
    /// draw order the member's value). Values chosen: no file of the first commit gives them; they follow the order in
    /// which the provider lists the canvases, from the reels at the bottom up (as the built SlotController's CanvasType).
    /// </summary>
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
