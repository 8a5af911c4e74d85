/*
 * Picks how an app version becomes a config prefix: Weak uses major.minor, Strict uses all
 * components that are set.
 */
namespace DynamicConfig
{
    public enum VersionComparer
    {
        Strict,
        Weak,
    }
}
