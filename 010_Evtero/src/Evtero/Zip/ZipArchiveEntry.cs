/*
 * Wraps a System.IO.Compression entry, exposing its full path as Name, its CRC to the archive
 * test, and a read stream from Open; directories are names ending in a slash with zero length.
 */
using System.IO;

namespace Evtero.Zip
{
    public class ZipArchiveEntry
    {
        private readonly System.IO.Compression.ZipArchiveEntry _entry;

        internal ZipArchiveEntry(System.IO.Compression.ZipArchiveEntry entry)
        {
            _entry = entry;
        }

        public string Name
        {
            get { return _entry.FullName; }
        }

        public bool IsDirectory
        {
            get { return _entry.FullName.EndsWith("/") && _entry.Length == 0; }
        }

        internal uint Crc32
        {
            get { return _entry.Crc32; }
        }

        public Stream OpenStream()
        {
            return _entry.Open();
        }
    }
}
