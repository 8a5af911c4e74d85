/*
 * Room title kinds; ClassicSlot is an alias for SlotoClassic, value 2.
 */
namespace BRITEVEX.Games.API.Model
{
    public enum RoomTitleType
    {
        None,
        Favorites,
        SlotoClassic,
        SlotoClub,
        ClassicSlot = SlotoClassic
    }
}
