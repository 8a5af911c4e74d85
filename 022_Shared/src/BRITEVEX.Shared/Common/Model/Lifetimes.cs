namespace BRITEVEX.Shared.Common.Model
{
    /// <summary>Tags of the container's lifetime scopes: the root controller opens "Authenticated" for a logged-in user.</summary>
    public static class Lifetimes
    {
        public const string Authenticated = "Authenticated";
    }
}
