/*
 * Immutable arguments for showing a card's info: the album and card ids that identify the card,
 * and the view context to use.
 */
using SYDENOR.Common.UI;

namespace BRITEVEX.SlotoCardsV2.API.Card.Info
{
    public class ShowCardInfoContext : IShowCardInfoContext
    {
        public int AlbumId { get; }
        
        public int CardId { get; }
        
        public IViewContext ViewContext { get; }

        public ShowCardInfoContext(int albumId, int cardId, IViewContext viewContext)
        {
            AlbumId = albumId;
            CardId = cardId;
            ViewContext = viewContext;
        }
    }
}
