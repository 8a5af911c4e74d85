/*
 * Immutable description of one collectible card. It holds its own id, the ids of its set and
 * album, display texts and image, its rareness, its type and frame colour, and its tradable and
 * limited flags. The constructor copies each argument as given, with one exception: it normalises
 * HowToGet.
 */
using Evtero;

namespace BRITEVEX.SlotoCardsV2.Common.Model.Config
{
    public class CardConfig
    {
        public CardConfig(int id, string name, int setId, int albumId, string imageUrl,
            bool isTradable, int rareness, string didYouKnow, string howToGet,
            SlotoCardType type, Color frameColor, bool isLimited
        )
        {
            Id = id;
            Name = name;
            SetId = setId;
            AlbumId = albumId;
            ImageUrl = imageUrl;
            IsTradable = isTradable;
            Rareness = rareness;
            DidYouKnow = didYouKnow;
            // A null HowToGet becomes an empty string so callers can use it without a null check;
            // Name, DidYouKnow and ImageUrl get no such treatment and may still be null.
            HowToGet = howToGet ??  string.Empty;
            Type = type;
            FrameColor = frameColor;
            IsLimited = isLimited;
        }
        
        public int Id { get; }
        public string Name { get; }
        public int SetId { get; }
        public int AlbumId { get; }
        public string ImageUrl { get; }
        public bool IsTradable { get; }
        public int Rareness { get; }
        public string DidYouKnow { get; }
        public string HowToGet { get; }
        public SlotoCardType Type { get; }
        public Color FrameColor { get; }
        public bool IsLimited { get; }
    }
}
