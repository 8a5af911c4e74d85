/*
 * Share payload for received collectible cards that carries only how many cards were received,
 * under the CollectiblesReceiveSharing event.
 */
using BRITEVEX.Gifts.API.Sharing;

namespace BRITEVEX.Shared.Gifts.Model.Sharings
{
    public class CollectiblesReceiveCardsSharing : SharingBase
    {
        public readonly int CardsNumber;

        public CollectiblesReceiveCardsSharing(int cardsNumber)
        {
            CardsNumber = cardsNumber;
        }

        public override SharingEvent Event => SharingEvent.CollectiblesReceiveSharing;
    }
}
