using Evtero.Zip;

namespace Evtero.Storage
{
    public static class StorageZipExtensions
    {
        /// <summary>Opens the zip file of that name in the storage as an archive; null when the storage has no such file.</summary>
        public static ZipArchive CreateZipArchive(this IStorage storage, string zipName, bool caseSensitive = false)
        {
            if (storage == null || zipName == null)
                return null;
            var stream = storage.OpenStream(zipName);
            return stream == null ? null : new ZipArchive(stream, caseSensitive, false);
        }
    }
}
