/*
 * Set id, logo and background URLs, and the set's cards. A null background URL becomes an empty
 * string, while the logo URL is kept as given; the album validator already rejects an empty logo
 * URL.
 */
namespace BRITEVEX.ShinyWand.Album.Model
{
    public class SetConfig
    {
        public readonly int SetId;
        public readonly string LogoUrl;
        public readonly string BackgroundUrl;
        public readonly CardConfig[] Cards;

        public SetConfig(int setId, string logoUrl, string backgroundUrl, CardConfig[] cards)
        {
            SetId = setId;
            LogoUrl = logoUrl;
            BackgroundUrl = backgroundUrl ?? string.Empty;
            Cards = cards;
        }

        public static readonly SetConfig Empty = new SetConfig(0, string.Empty, string.Empty, new CardConfig[0]);
    }
}
