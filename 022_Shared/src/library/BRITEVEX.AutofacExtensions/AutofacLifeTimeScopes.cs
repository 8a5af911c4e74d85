/*
 * Exposes GameScope.Authenticated under the name AuthenticatedSessionScope as a compile-time
 * constant.
 */
namespace BRITEVEX.AutofacExtensions
{
    public static class AutofacLifeTimeScopes
    {
        public const string AuthenticatedSessionScope = GameScope.Authenticated;
    }
}
