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
        // A game launched from the machine-unlocked promotion (MachineUnlockedViewControllerBase); same value, so the numbering below stays.
        Promo = MachineUnlocked,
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
        // A game launched by the top panel's purchase recovery (a bought bonus replayed). value chosen: no file of the sources gives it
        Direct,
        // A game launched from a Tournamania banner (the in-game panel opens). value chosen: no file of the sources gives it
        TournamaniaBanner,
        // A machine launched from a menu feature (OpenMachineCommand, after going back to the lobby). value chosen: no file of the sources gives it
        MenuFeature,
        // A machine launched from the machines' own game browser, inside a machine (LaunchSourceToTagConverter: the slot's
        // controller launches it). value chosen: no file of the sources gives it
        SlotsBrowser,
        // A machine launched from inside a machine, as another version names Slot (LaunchSourceToTagConverter)
        Slots = Slot,
        // A machine launched from the classic lobby's machine panel (ArenaController), the default room. value chosen: no file of the sources gives it
        ArenaPanel = LobbyDefaultRoom,
        // the names another version's OpenGameUserAction gives: a game launched from an in-app message (also one of the
        // message center) and from the hot-today in-app
        InApp = InAppMessage,
        MessageCenter = InAppMessage,
        HotTodayInApp = HotToday,
        // A game launched from a message opened by the arena's top panel button (OpenGameUserAction). value chosen: no file
        // of the sources gives it (the next free one)
        ArenaButton = 31
    }
}
