/*
 * Which authentication backend is used: LegacyAuth 0 or UserService 1.
 */
namespace BRITEVEX.Shared.Login
{
    public enum AuthProviders
    {
        LegacyAuth,
        UserService
    }
}
