/*
 * Notification kinds counted 0 to 8. The five trailing members are aliases; for example,
 * Tournamania equals TournamentEnds, 4, and GameUnlocked equals MachineUnlocked, 2.
 */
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
        GameUnlocked = MachineUnlocked,
        SymbolPays = XOfAKind,
        AceSlotoCards = AceFeaturedGame,
        BakerySpecialIngredients = SpecialIngredientsFeaturedGame,
        Tournamania = TournamentEnds
    }
}
