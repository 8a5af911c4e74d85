using BRITEVEX.Shared.Collectibles;

namespace BRITEVEX.SlotoCards.Command
{
    /// <summary>What OpenSlotoCardsRootCommand asks the SlotoCards module to open, and over which view context.</summary>
    public class OpenSlotoCardsRootRequest
    {
        public string ViewContextId;

        public CollectiblesOpenAlbumSetting Setting;
    }
}
