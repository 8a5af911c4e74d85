/*
 * Names the lifetime scope used for objects that live while the user is authenticated.
 */
namespace BRITEVEX.Shared.Common.Model
{
    public static class Lifetimes
    {
        public const string Authenticated = "Authenticated";
    }
}
