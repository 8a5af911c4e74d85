namespace BRITEVEX.Shared.Env
{
    /// <summary>
    /// Tags of the container's lifetime scopes: services of a logged-in user live in the "Authenticated" scope.
    /// </summary>
    public static class LifetimeScope
    {
        public const string Authenticated = "Authenticated";
    }
}
