/*
 * Zip-backed file storage: wraps the archive in a ZipFile with an optional root directory.
 */
using Evtero.Zip;

namespace Evtero.Storage
{
    public class ZipStorage : ZipFileStorage
    {
        public ZipStorage(ZipArchive zipArchive, string rootDir = "")
            : base(new ZipFile(zipArchive, "zip"), rootDir)
        {
        }
    }
}
