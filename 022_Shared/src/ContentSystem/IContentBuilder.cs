/*
 * Builds a hierarchic content manager for a storage location, either from the storage itself, from
 * a zip path or from a bip path; each form also takes the hierarchy's root path.
 */
using Evtero.Content;
using Evtero.Storage;

namespace ContentSystem
{
    public interface IContentBuilder
    {
        IHierarchicContentManager Build(IFileStorage storage, string rootPath);

        IHierarchicContentManager BuildZip(IFileStorage storage, string rootPath, string zipPath);

        IHierarchicContentManager BuildBinary(IFileStorage storage, string rootPath, string bipPath);
    }
}
