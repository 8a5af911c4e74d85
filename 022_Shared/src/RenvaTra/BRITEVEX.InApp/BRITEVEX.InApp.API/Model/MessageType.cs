/*
 * Message categories numbered 1 to 9, so a default value of 0 matches no category.
 */
namespace BRITEVEX.InApp.API.Model
{
    public enum MessageType
    {
        InApp = 1,

        LobbyBanner = 2,

        BottomBanner = 3,

        HotToday = 4,

        BottomPanelIcon = 5,

        AlbumBanner = 6,

        PaymentBanner = 7,

        NewsFeed = 8,

        ClanLobbyBanner = 9
    }
}
