/*
 * Defines the cheat event topic and three event names as string constants.
 */
namespace BRITEVEX.Cheat.Events
{
    public class CheatEvents
    {
        public const string Topic = "SM.Cheat";

        public const string OpenCheatPanel = "OpenCheatPanel";
        public const string CheatPanelOpened = "CheatPanelOpened";
        public const string CheatPanelClosed = "CheatPanelClosed";
    }
}
