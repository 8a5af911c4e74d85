/*
 * Wraps a ZipArchive as a named zip file that can list its entries and open entry streams.
 * CreateZipFile opens the named stream through an IStorage and returns null when the storage is
 * null or yields no stream. Dispose releases the archive at most once and leaves the instance
 * empty, after which GetEntries returns an empty array.
 */
using System;
using System.IO;
using Evtero.Zip;

namespace Evtero.Storage
{
    public partial class ZipFile : IDisposable
    {
        private ZipArchive _zipArchive;
        private readonly string _zipName;

        public static ZipFile CreateZipFile(IStorage storage, string zipName, bool caseSensitive = false)
        {
            ZipFile zf = null;
            if (storage != null)
            {
                var stream = storage.OpenStream(zipName);
                if (stream != null)
                {
                    // The caseSensitive flag is forwarded to the ZipArchive, and the name is kept
                    // only for ToString.
                    zf = new ZipFile(new ZipArchive(stream, caseSensitive, false), zipName);
                }
            }
            return zf;
        }

        public ZipFile(ZipArchive zipArchive, string zipName)
        {
            _zipName = zipName;
            _zipArchive = zipArchive;
        }

        public StorageEntry[] GetEntries()
        {
            StorageEntry[] entries;
            if (_zipArchive != null)
            {
                // The array is sized from Count and filled in enumeration order, so the two must
                // agree.
                entries = new StorageEntry[_zipArchive.Count];
                int index = 0;
                foreach (var entry in _zipArchive)
                {
                    var type = entry.IsDirectory ? StorageEntry.EntryType.Directory : StorageEntry.EntryType.File;
                    entries[index++] = new StorageEntry(type, entry.Name);
                }
            }
            else
            {
                entries = new StorageEntry[0];
            }
            return entries;
        }

        /// <summary>
        /// OpenStream and ContaintsEntry use the archive without a null check, so they need an
        /// undisposed instance. A null name makes OpenStream return null.
        /// </summary>
        public Stream OpenStream(string name)
        {
            Stream stream = null;
            if (name != null)
            {
                stream = _zipArchive.OpenStream(name);
            }
            return stream;
        }

        public bool ContaintsEntry(string name)
        {
            return _zipArchive.ContainsEntry(name);
        }

        public void Dispose()
        {
            // Clearing the field makes repeated Dispose calls do nothing.
            if (_zipArchive != null)
            {
                _zipArchive.Dispose();
                _zipArchive = null;
            }
        }

        public override string ToString()
        {
            return $"ZipFile: {_zipName}";
        }
    }
}
