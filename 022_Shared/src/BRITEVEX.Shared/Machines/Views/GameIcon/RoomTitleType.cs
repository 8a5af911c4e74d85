/*
 * Room title kinds with explicit values; None is zero, the default.
 */
namespace BRITEVEX.Shared.Machines.Views.GameIcon
{
    public enum RoomTitleType
    {
        None = 0,
        Favorites = 1,
        SlotoClassic = 2,
        SlotoClub = 3,
    }
}
