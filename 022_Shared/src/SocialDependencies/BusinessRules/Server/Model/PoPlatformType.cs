/*
 * PoPlatformType ids 0, 1, 2 and 6, with 0 as Unknown.
 */
namespace BRITEVEX.Shared.Server.Model
{
    public enum PoPlatformType
    {
        Unknown = 0,
        Apple = 1,
        Google = 2,
        Amazon = 6
    }
}
