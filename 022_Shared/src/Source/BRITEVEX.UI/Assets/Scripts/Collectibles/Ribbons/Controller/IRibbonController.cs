/*
 * Disposable ribbon controller contract that raises MenuClicked with a CollectiblesPopupResult. It
 * sets visibility from an album model, shows the ribbon in a ShowRibbonState and sets a history
 * count. It also awaits minimizing and starting the craft timer.
 */
using BRITEVEX.SlotoCards.API.Model;
using System;
using System.Threading.Tasks;

namespace BRITEVEX.Shared.Collectibles.Ribbons.Controller
{
    public interface IRibbonController : IDisposable
    {
        event Action<CollectiblesPopupResult> MenuClicked;

        void SetVisible(AlbumModel model);

        void ShowRibbon(ShowRibbonState state);
        void SetHistoryCounter(long count);
        Task MinimizeRibbon();
        Task StartCraftTimer(bool isAlbum);
    }
}
