using BRITEVEX.InApp.API.Model;

namespace BRITEVEX.InApp.API.UserMessages
{
    public enum ActionSource
    {
        InApp,
        LobbyBanner,
        HotToday,
        BottomPanelInApp,
        AlbumBanner,
        BottomBanner,
        NewsFeed,
        ClanLobby,
        ArenaTopPanel,
        CallToActionInMessage,
        ImageInMessage,
        CallToActionInBanner,
        ImageInBanner,
        MessageInBanner,
        CallToActionInPotentialMatchPopup
    }
}
