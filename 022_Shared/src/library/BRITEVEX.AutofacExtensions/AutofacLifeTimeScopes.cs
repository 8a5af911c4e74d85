namespace BRITEVEX.AutofacExtensions
{
    /// <summary>
    /// The lifetime scope tags as the composition modules of another version name them: the authenticated session's
    /// scope is the one tagged <see cref="GameScope.Authenticated"/>.
    /// </summary>
    public static class AutofacLifeTimeScopes
    {
        public const string AuthenticatedSessionScope = GameScope.Authenticated;
    }
}
