namespace BRITEVEX.AutofacExtensions
{
    /// <summary>
    /// The lifetime scope tags as the composition modules (021 NetworkModule, RafflesModule, UserInfoModule) name them:
    /// the authenticated session's scope is the one tagged <see cref="GameScope.Authenticated"/>.
    /// </summary>
    public static class Lifetime
    {
        public const string Authenticated = GameScope.Authenticated;
    }
}
