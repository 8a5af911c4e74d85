/*
 * Context for showing card info, with an album id, a card id and the view context.
 */
using SYDENOR.Common.UI;

namespace BRITEVEX.SlotoCardsV2.API.Card.Info
{
    public interface IShowCardInfoContext
    {
        int AlbumId { get; }
        int CardId { get; }

        IViewContext ViewContext { get; }
    }
}
