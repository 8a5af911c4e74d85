namespace BRITEVEX.Shared
{
    /// <summary>
    /// Represents lifetime scope tags.
    /// </summary>
    public class GameScope
    {
        public const string Root = "Root";
        public const string Authenticated = "Authenticated";
        public const string Game = "Game";
    }
}
