/*
 * Exposes GameScope.Authenticated as the compile-time constant Lifetime.Authenticated.
 */
namespace BRITEVEX.AutofacExtensions
{
    public static class Lifetime
    {
        public const string Authenticated = GameScope.Authenticated;
    }
}
