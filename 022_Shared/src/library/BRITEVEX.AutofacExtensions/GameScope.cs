/*
 * Lifetime scope tag strings; nameof makes each value equal its member name, e.g. "Root", so
 * renaming a member changes the tag.
 */
namespace BRITEVEX.AutofacExtensions
{        
    public static class GameScope
    {
        public const string Root = nameof(Root);
        public const string Authenticated = nameof(Authenticated);
        public const string Game = nameof(Game);
    }
}
