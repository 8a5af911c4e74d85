namespace BRITEVEX.Games.API.Model
{
    // The space (cells of a lobby column) an arena item other than a game takes, handed to ArenaIconViewModel.
    public static class ArenaIconType
    {
        // value chosen: no file of the first commit gives it. A room title fills its column (both rows), as a banner does.
        public const int RoomTitle = 2;
    }
}
