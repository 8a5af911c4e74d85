/*
 * Ribbon view contract exposing six argument-less click events, an awaitable animated show in a
 * given ShowRibbonState, an awaitable minimize, a counter update, and settable visibility and draw
 * order.
 */
using BRITEVEX.Shared.Collectibles.Ribbons.Controller;
using System;
using System.Threading.Tasks;

namespace BRITEVEX.Shared.Collectibles.Ribbons.UI
{
    public interface IRibbon
    {
        event Action HistoryClicked;
        event Action RulesClicked;
        event Action PrizesClicked;
        event Action CraftingClicked;
        event Action NewsClicked;
        event Action ArchiveClicked;

        Task ShowWithAnimation(ShowRibbonState showRibbonState);

        Task Minimize();
        void UpdateCounter(long newCardsCount);

        bool Visible { get; set; }
        int DrawOrder { get; set; }

    }
}
