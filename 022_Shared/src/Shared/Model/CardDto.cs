/*
 * Card as deserialised; its type string is what CardTypeConverter maps to SlotoCardType, with
 * Unknown for unrecognised values.
 */
namespace BRITEVEX.SlotoCards.API.Model
{
    public class CardDto
    {
        public int id;
        public int setId;
        public string imageUrl;
        public bool isTradable;
        public string name;
        public bool isNew;
        public int rareness;
        public int count;
        public string didYouKnow;
        public string type;
        public string howToGet;
    }
}
