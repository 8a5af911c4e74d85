/*
 * Supplies the canvas setup for a machine game as three entries, each bound to the given game. The
 * top panel and game view IDs are public constants so other code can refer to them. A new list is
 * built on every call.
 */
using System.Collections.Generic;
using Evtero;
using SYDENOR.Common.View.CanvasFactory;

namespace BRITEVEX.Machines.Load
{
    public static class MachineCanvasInitializationInfoProvider
    {
        public const string TopPanelViewID = "MachineGameController.TopPanelView";
        public const string GameViewID = "MachineGameController.GameView";

        public static IEnumerable<CanvasInitializationInfo> GetInfo(Game game)
        {
            return new List<CanvasInitializationInfo>
            {
                new CanvasInitializationInfo(3, "SlotRootController.TopPanelView", game, true),
                new CanvasInitializationInfo(1, GameViewID, game, true),
                new CanvasInitializationInfo(2, TopPanelViewID, game, true)
            };
        }
    }
}
