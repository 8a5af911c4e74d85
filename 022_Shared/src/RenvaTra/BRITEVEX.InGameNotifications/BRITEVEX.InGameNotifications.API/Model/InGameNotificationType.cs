namespace BRITEVEX.InGameNotifications.API.Model
{
    public enum InGameNotificationType
    {
        CollectiblesAceCard,

        CollectiblesCardsReceived,

        MachineUnlocked,

        XOfAKind,

        TournamentEnds,

        AceFeaturedGame,

        LevelUp,

        SlotoClub,

        SpecialIngredientsFeaturedGame,

        // A machine unlocked, as MachineUnlockedNotificationController names it.
        GameUnlocked = MachineUnlocked,

        // N icons of a kind in a row on a machine, as XInRowPopupComponentBase names it.
        SymbolPays = XOfAKind,

        // The machine is the ace sloto cards' featured game, as CollectiblesComponent names it.
        AceSlotoCards = AceFeaturedGame,

        // The machine is the bakery's special ingredients featured game, as CollectiblesComponent names it.
        BakerySpecialIngredients = SpecialIngredientsFeaturedGame,
        // A tournament ended with the player among its winners (rank and prize), as TournamaniaWinMonitorController names it.
        Tournamania = TournamentEnds
    }
}
