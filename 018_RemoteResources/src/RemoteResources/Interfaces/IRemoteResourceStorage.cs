/*
 * Abstracts file access by path: read or read-write streams, deletion, size, available space and
 * resource version.
 */
using System.IO;

namespace RemoteResources
{
    public interface IRemoteResourceStorage
    {
        Stream OpenRead(string path);

        Stream OpenReadWrite(string path);

        void DeleteFile(string path);

        /// <summary>
        /// Sizes are returned as int, so they cannot exceed int.MaxValue bytes.
        /// </summary>
        int GetFileSize(string path);

        long GetAvailableSpace();

        string GetResourceVersion(string path);
    }
}
