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
        CallToActionInPotentialMatchPopup,

        // the name another version's bottom panel in-app icon (BottomPanelInAppIconController) gives its source
        BottomPanelIcon = BottomPanelInApp,

        // the names other versions' user actions give (OpenGameUserAction, OpenAlbumAction): the arena's button in the
        // top panel and the hot-today in-app
        ArenaButton = ArenaTopPanel,
        HotTodayInApp = HotToday,

        // a message's action run from a purchase (PurchasePersonalOfferUserAction); value chosen: no file of the first
        // commit gives it
        Purchase = 15,
        // the sources ShowThankYouPopupAction shows its popup for: a message shown at login and one from an advert.
        // value chosen: no file of the sources gives it
        Login = 100,
        Advert = 101,
        // the top panel's menu (TopPanelMenuController opens the language selector from it). value chosen: no file of
        // the sources gives it
        TopPanelMenu = 16
    }
}
