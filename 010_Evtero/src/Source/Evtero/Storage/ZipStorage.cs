using Evtero.Zip;

namespace Evtero.Storage
{
    /// <summary>
    /// A storage over an open zip archive (a game's package): the archive's entries under the root directory,
    /// as ZipFileStorage reads them; the archive is closed when the last storage over it is disposed.
    /// </summary>
    public class ZipStorage : ZipFileStorage
    {
        public ZipStorage(ZipArchive zipArchive, string rootDir = "")
            : base(new ZipFile(zipArchive, "zip"), rootDir)
        {
        }
    }
}
