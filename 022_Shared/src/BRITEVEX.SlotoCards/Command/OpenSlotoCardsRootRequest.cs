/*
 * Payload published by OpenSlotoCardsRootCommand: the sender's view context id plus the album
 * setting.
 */
using BRITEVEX.Shared.Collectibles;

namespace BRITEVEX.SlotoCards.Command
{
    public class OpenSlotoCardsRootRequest
    {
        public string ViewContextId;

        public CollectiblesOpenAlbumSetting Setting;
    }
}
