/*
 * Pairs a view context with a numeric game id for a cashback panel; both are fixed at
 * construction.
 */
using SYDENOR.Common.UI;

namespace BRITEVEX.EventBusExtensions.Params.Cashback {
    public class CashbackPanelData {
        public readonly IViewContext ViewContext;
        public readonly int GameId;

        public CashbackPanelData(IViewContext viewContext, int gameId) {
            ViewContext = viewContext;
            GameId = gameId;
        }
    }
}
