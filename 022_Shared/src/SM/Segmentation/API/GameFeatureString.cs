namespace SM.Segmentation.API
{
    // Features the server names by string id; a profile holds them by these names.
    public enum GameFeatureString
    {
        AlbumRecompletionV2,
        Auctions,
        ClanTournaments,
        Dashes,
        GdprShowDuringLoading,
        Go4It,
        InAppUpdateFromAssets,
        Inbox,
        LanguageSelector,
        LevelMap,
        LottoBonus3Balls,
        MachineSidePanels,
        OneRoomArenaScrolling,
        PlayerProfile,
        PriceDiscount,
        PriceDiscountBadgeIndication,
        PriceDiscountButtonIndication,
        QuickBuyOffer,
        Saga,
        ShinyWand,
        Show3HRPowerReminderTooltip,
        SlotoBucks,
        SlotoCardsV2,
        TimeBonusesApiMigration,
        Trophies,
        TrophiesLobbyIndication,
        UnlockShinySets,
        XHunt
    }
}
