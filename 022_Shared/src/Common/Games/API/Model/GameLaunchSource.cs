/*
 * Lists where a game launch came from. Several names are aliases that share a value, so one switch
 * cannot have case labels for both an alias and its target.
 */
namespace BRITEVEX.Games.API.Model
{
    public enum GameLaunchSource
    {
        LobbyDefaultRoom,
        LobbyClassicsRoom,
        LobbyFavoritesRoom,
        FreeSpins,
        Tournamania,
        InGameTournamania,
        MachineUnlocked,
        Promo = MachineUnlocked,
        /// <summary>
        /// Counting continues after an alias: Promo equals MachineUnlocked (6), so InAppMessage
        /// gets 7 and LobbyBanner gets 8.
        /// </summary>
        InAppMessage,
        LobbyBanner,
        Adventures,
        SlotoClubArena,
        BottomPanelInApp,
        HotToday,
        DownloadAutolaunch,
        OnboardingTutorial,
        Heroes,
        NewsFeed,
        MfeSlot,
        TrophiesRoom,
        MachinePlaylist,
        Wos,
        Saga,
        SocialLift,
        Slot,
        NoGame,
        Gcp,
        SlotoHeroes,
        // value chosen
        Direct,
        // value chosen
        TournamaniaBanner,
        // value chosen
        MenuFeature,
        // value chosen
        SlotsBrowser,
        /// <summary>
        /// Slots aliases Slot (23). ArenaButton is set to 31 explicitly, right after SlotsBrowser's
        /// implicit 30, so no values collide.
        /// </summary>
        Slots = Slot,
        // value chosen
        ArenaPanel = LobbyDefaultRoom,
        InApp = InAppMessage,
        MessageCenter = InAppMessage,
        HotTodayInApp = HotToday,
        // value chosen
        ArenaButton = 31
    }
}
