/*
 * Async command that takes a view context, the current album id, a collection id and shiny album
 * info. It completes with Unit rather than a result value.
 */
using System.Threading.Tasks;
using Evtero;
using SYDENOR.Common.UI;
using BRITEVEX.SlotoCardsV2.API.Wos;

namespace BRITEVEX.SlotoCardsV2.API
{
    public interface IShowWosCommand
    {
        Task<Unit> Execute(
            IViewContext viewContext,
            int currentAlbumId,
            int collectionId,
            WosShinyAlbumInfo shinyAlbumInfo);
    }
}
