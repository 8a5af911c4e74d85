namespace BRITEVEX.Games.API.Model
{
    public static class ArenaIconType
    {
        // value chosen: no file of the sources gives it
        public const int RoomTitle = 2;
    }
}
