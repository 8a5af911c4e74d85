/*
 * Immutable description of one set inside an album: its id, name, images, branded flag and the
 * cards it holds. AlbumConfig flattens these card lists into its id lookup.
 */
using System.Collections.Generic;

namespace BRITEVEX.SlotoCardsV2.Common.Model.Config
{
    public class SetConfig
    {
        public SetConfig(int id, string name, IEnumerable<CardConfig> cards, string imageUrl,
            string backgroundUrl, string titleLogoUrl, bool branded, string extraRewardImage)
        {
            Id = id;
            Name = name;
            // Kept as the given sequence, not copied; AlbumConfig enumerates it once at
            // construction, so a lazy sequence should yield stable cards.
            Cards = cards;
            ImageUrl = imageUrl;
            BackgroundUrl = backgroundUrl;
            TitleLogoUrl = titleLogoUrl;
            ExtraRewardImage = extraRewardImage;
            Branded = branded;
        }
        
        public int Id { get; }
        public string Name { get; }
        public IEnumerable<CardConfig> Cards { get; }
        public string ImageUrl { get; }
        public string BackgroundUrl { get; }
        public string TitleLogoUrl { get; }
        public string ExtraRewardImage { get; }
        public bool Branded { get; }
    }
}
