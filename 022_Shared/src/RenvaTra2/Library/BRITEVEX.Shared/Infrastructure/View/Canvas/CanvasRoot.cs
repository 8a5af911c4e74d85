/*
 * Names and integer indices for the canvas layers of the slot and machine game screens.
 */
namespace SYDENOR.Common.View.Canvas
{
    /// <summary>
    /// String keys for the three canvas roots; each value equals its member name.
    /// </summary>
    public static class CanvasRootNames
    {
        public const string SlotController = "SlotController";
        public const string MachineGameController = "MachineGameController";
        public const string SlotCompositeController = "SlotCompositeController";
    }
    
    /// <summary>
    /// The machine game controller's canvases use indices 0 to 3, with no gaps.
    /// </summary>
    public static class MachineGameControllerCanvas
    {
        public const int Root = 0;
        public const int GameView = 1;
        public const int TopPanelView = 2;
        public const int TopPanelViewId = 3;
    }
    
    /// <summary>
    /// Slot controller layers run from 0 (ReelContainer) to 12 (Popups) with no gaps or duplicates,
    /// so a layer added at the end would take 13.
    /// </summary>
    public static class SlotControllerCanvas
    {
        public const int ReelContainer = 0;
        public const int GameWrapper = 1;
        public const int LeftPanel = 2;
        public const int Emoji = 3;
        public const int Jackpot = 4;
        public const int RightFeatureHolder = 5;
        public const int Notification = 6;
        public const int BootomPanel = 7;
        public const int FeatureTopMost = 8;
        public const int ContestTopMost = 9;
        public const int NotificationTopMost = 10;
        public const int JackpotInfo = 11;
        public const int Popups = 12;
    }
}
