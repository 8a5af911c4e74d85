using Evtero.Content;
using Evtero.Storage;

namespace ContentSystem
{
    // Builds the content manager of a stored asset package: a zip or binary (bip) package file, or the
    // plain files of the storage (Build looks for the package in the storage and takes what it finds).
    public interface IContentBuilder
    {
        IHierarchicContentManager Build(IFileStorage storage, string rootPath);

        IHierarchicContentManager BuildZip(IFileStorage storage, string rootPath, string zipPath);

        IHierarchicContentManager BuildBinary(IFileStorage storage, string rootPath, string bipPath);
    }
}
