/*
 * Holds the string constant "Authenticated", named as a lifetime scope identifier.
 */
namespace BRITEVEX.Shared.Env
{
    public static class LifetimeScope
    {
        public const string Authenticated = "Authenticated";
    }
}
