/*
 * Album id paired with a card type string completed in it.
 */
namespace BRITEVEX.SlotoCards.API.Model
{
    public class CompletedCardTypes
    {
        public int albumId;
        public string cardType;
    }
}
