/*
 * Opens a named entry in a storage and wraps it in a ZipArchive. It returns null, and does not
 * throw, when the storage, the name or the opened stream is null.
 */
using Evtero.Zip;

namespace Evtero.Storage
{
    public static class StorageZipExtensions
    {
        public static ZipArchive CreateZipArchive(this IStorage storage, string zipName, bool caseSensitive = false)
        {
            if (storage == null || zipName == null)
                return null;
            var stream = storage.OpenStream(zipName);
            return stream == null ? null : new ZipArchive(stream, caseSensitive, false);
        }
    }
}
