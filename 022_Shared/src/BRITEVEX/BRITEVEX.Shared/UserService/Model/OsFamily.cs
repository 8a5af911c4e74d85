/*
 * Operating system family: Apple 0, Android 1, Windows 2.
 */
namespace BRITEVEX.Shared.UserService.Model
{
    public enum OsFamily
    {
        Apple,
        Android,
        Windows
    }
}
