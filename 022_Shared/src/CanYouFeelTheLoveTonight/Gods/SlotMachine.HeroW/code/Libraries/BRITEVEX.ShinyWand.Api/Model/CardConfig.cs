/*
 * Card id, type string and star count. Empty uses id 0, an empty type and 0 stars, which the album
 * validator would reject on both id and type.
 */
namespace BRITEVEX.ShinyWand.Album.Model
{
    public class CardConfig
    {
        public readonly int CardId;
        public readonly string Type;
        public readonly int Stars;

        public CardConfig(int cardId, string type, int stars)
        {
            CardId = cardId;
            Type = type;
            Stars = stars;
        }
        
        public static readonly CardConfig Empty = new CardConfig(0, string.Empty, 0);
    }
}
