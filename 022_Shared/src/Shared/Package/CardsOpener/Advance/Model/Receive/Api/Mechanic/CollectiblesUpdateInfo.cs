/*
 * Payload of a collectibles update: album and set completion bonuses, the cards received from a
 * package with those that are new, a trigger type, a request id, the affected albums and the
 * completed card types.
 */
namespace BRITEVEX.SlotoCards.API.Model
{
    public class SetCompleteInfo
    {
        public int setId;
        public long bonusValue;
    }

    public class AlbumCompleteInfo
    {
        public int albumId;
        public long bonusValue;
    }

    public class CardsReceivedInfo
    {
        public int[] cards;
        public int cardPackageId;
        /// <summary>
        /// newCards and cardPackageTypes start empty, but cards has no default.
        /// </summary>
        public int[] newCards = Core.Utils.Array<int>.Empty;
        public string[] cardPackageTypes = Core.Utils.Array<string>.Empty;
    }
    public class CollectiblesUpdateInfo
    {
        public AlbumCompleteInfo[] albumPayloads;
        public SetCompleteInfo[] setPayloads;
        public CardsReceivedInfo cardPayload;

        public string triggerType;
        public string requestId;
        public int[] affectedAlbums = Core.Utils.Array<int>.Empty;
        public CompletedCardTypes[] completedCardTypes = Core.Utils.Array<CompletedCardTypes>.Empty;
    }
}
