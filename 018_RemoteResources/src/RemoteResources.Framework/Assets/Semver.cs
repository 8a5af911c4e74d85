/*
 * Declares version comparison, either of two version strings or of two resources of a
 * contravariant type.
 */
namespace RemoteResources
{
    public interface IVersionComparer
    {
        int CompareVersions(string versionA, string versionB);
    }

    public interface IVersionComparer<in TResource> : IVersionComparer
    {
        int Compare(TResource resourceA, TResource resourceB);
    }
}
