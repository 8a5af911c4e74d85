/*
 * Declares file storage for resources: read and read-write streams, deletion, file size, free
 * space and per-path descriptions.
 */
using System.IO;

namespace RemoteResources
{
    public interface IRemoteResourceStorage<out TDescription>
    {
        Stream OpenRead(string path);

        Stream OpenReadWrite(string path);

        void DeleteFile(string path);

        int GetFileSize(string path);

        long GetAvailableSpace();

        TDescription GetResourceDescription(string path);
    }
}
