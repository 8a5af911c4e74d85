namespace BRITEVEX.Games.API.Model
{
    public enum RoomTitleType
    {
        None,
        Favorites,
        SlotoClassic,
        SlotoClub,
        // ArenaModelBuilder's name for the classic room's title
        ClassicSlot = SlotoClassic
    }
}
