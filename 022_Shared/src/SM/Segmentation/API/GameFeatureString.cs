namespace SM.Segmentation.API
{
    // Feature ids the server sends as strings.
    public static class GameFeatureString
    {
        public const string AlbumRecompletionV2 = "AlbumRecompletionV2";
        public const string Auctions = "Auctions";
        public const string ClanTournaments = "ClanTournaments";
        public const string Dashes = "Dashes";
        public const string GdprShowDuringLoading = "GdprShowDuringLoading";
        public const string Go4It = "Go4It";
        public const string InAppUpdateFromAssets = "InAppUpdateFromAssets";
        public const string Inbox = "Inbox";
        public const string LanguageSelector = "LanguageSelector";
        public const string LevelMap = "LevelMap";
        public const string LottoBonus3Balls = "LottoBonus3Balls";
        public const string MachineSidePanels = "MachineSidePanels";
        public const string OneRoomArenaScrolling = "OneRoomArenaScrolling";
        public const string PlayerProfile = "PlayerProfile";
        public const string Saga = "Saga";
        public const string ShinyWand = "ShinyWand";
        public const string Show3HRPowerReminderTooltip = "Show3HRPowerReminderTooltip";
        public const string SlotoBucks = "SlotoBucks";
        public const string SlotoCardsV2 = "SlotoCardsV2";
        public const string TimeBonusesApiMigration = "TimeBonusesApiMigration";
        public const string Trophies = "Trophies";
        public const string TrophiesLobbyIndication = "TrophiesLobbyIndication";
        public const string UnlockShinySets = "UnlockShinySets";
        public const string XHunt = "XHunt";
    }
}
