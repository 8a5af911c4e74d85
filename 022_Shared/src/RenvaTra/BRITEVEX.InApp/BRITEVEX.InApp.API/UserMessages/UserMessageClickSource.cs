/*
 * Sources of a user message action. The first fifteen count 0 to 14, three aliases reuse those
 * values, and the rest take explicit values 15, 16, 100 and 101.
 */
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
        BottomPanelIcon = BottomPanelInApp,
        ArenaButton = ArenaTopPanel,
        HotTodayInApp = HotToday,

        // value chosen
        Purchase = 15,
        // value chosen
        Login = 100,
        /// <summary>
        /// Advert follows Login implicitly, so it is 101.
        /// </summary>
        Advert = 101,
        // value chosen
        TopPanelMenu = 16
    }
}
