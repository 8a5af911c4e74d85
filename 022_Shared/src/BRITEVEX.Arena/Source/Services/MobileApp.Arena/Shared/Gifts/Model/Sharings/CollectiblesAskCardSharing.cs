/*
 * Share payload for asking for a collectible card, carrying the card's name, id and set name, all
 * fixed at construction; its event is CollectiblesAskSharing.
 */
using BRITEVEX.Gifts.API.Sharing;

namespace BRITEVEX.Shared.Gifts.Model.Sharings
{
    public class CollectiblesAskCardSharing : SharingBase
    {
        public readonly string CardName;
        public readonly string SetName;
        public readonly int CardId;

        public CollectiblesAskCardSharing(string cardName, string setName, int cardId)
        {
            CardName = cardName;
            SetName = setName;
            CardId = cardId;
        }

        public override SharingEvent Event => SharingEvent.CollectiblesAskSharing;
    }
}
