/*
 * Lists the two canvases a machine game uses, the game view and the top panel. Each is created
 * with a number (1 and 2), its name, the game and a true flag.
 */
using SYDENOR.Common.View.CanvasFactory;
using System.Collections.Generic;


using Evtero;


namespace BRITEVEX.Arena.Game
{
    public static class MachineCanvasInitializationInfoProvider
    {
        public static IEnumerable<CanvasInitializationInfo> GetInfo(Evtero.Game game)
        {
            return new List<CanvasInitializationInfo>
                   {
                       new CanvasInitializationInfo(1, "MachineGameController.GameView", game, true),
                       new CanvasInitializationInfo(2, "MachineGameController.TopPanelView", game, true),
                   };
        }
    }
}
