using System.IO;

namespace Evtero.Zip
{
    /// <summary>A file or directory of a <see cref="ZipArchive"/>.</summary>
    public class ZipArchiveEntry
    {
        private readonly System.IO.Compression.ZipArchiveEntry _entry;

        internal ZipArchiveEntry(System.IO.Compression.ZipArchiveEntry entry)
        {
            _entry = entry;
        }

        /// <summary>Full path of the entry inside the archive.</summary>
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
