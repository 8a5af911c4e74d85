/*
 * Read-only zip archive over System.IO.Compression that indexes entries by full name with ordinal,
 * optionally case-insensitive matching, and can verify the archive by decompressing every file
 * entry. Lookups return null for unknown names instead of throwing, and enumeration yields the
 * wrapped entries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using IOCompression = System.IO.Compression;

namespace Evtero.Zip
{
    public class ZipArchive : IEnumerable<ZipArchiveEntry>, IDisposable
    {
        private IOCompression.ZipArchive _archive;
        private readonly Dictionary<string, ZipArchiveEntry> _entries;

        public ZipArchive(Stream stream, bool caseSensitive, bool leaveOpen)
        {
            _archive = new IOCompression.ZipArchive(stream, IOCompression.ZipArchiveMode.Read, leaveOpen);
            _entries = new Dictionary<string, ZipArchiveEntry>(caseSensitive ? StringComparer.Ordinal : StringComparer.OrdinalIgnoreCase);
            // Duplicate names keep the last entry; with case-insensitive matching, names that
            // differ only in case, like A.txt and a.txt, count as duplicates.
            foreach (var entry in _archive.Entries)
                _entries[entry.FullName] = new ZipArchiveEntry(entry);
        }

        public int Count
        {
            get { return _entries.Count; }
        }

        public bool ContainsEntry(string name)
        {
            return _entries.ContainsKey(name);
        }

        public ZipArchiveEntry GetEntry(string name)
        {
            ZipArchiveEntry entry;
            return _entries.TryGetValue(name, out entry) ? entry : null;
        }

        public Stream OpenStream(string name)
        {
            var entry = GetEntry(name);
            return entry != null ? entry.OpenStream() : null;
        }

        protected bool TestEntries(bool checkCrc)
        {
            try
            {
                var buffer = new byte[64 * 1024];
                // Every file entry is read to its end so corrupt compressed data surfaces as
                // InvalidDataException, which becomes false; the CRC is compared only when
                // checkCrc is set, and one 64 KB buffer is reused for all entries.
                foreach (var entry in _entries.Values.Where(e => !e.IsDirectory))
                {
                    var crc = new Crc32();
                    using (var stream = entry.OpenStream())
                    {
                        int read;
                        while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                            crc.Add(buffer, 0, read);
                    }
                    if (checkCrc && crc.Value != entry.Crc32)
                        return false;
                }
                return true;
            }
            catch (InvalidDataException)
            {
                return false;
            }
        }

        /// <summary>
        /// The base archive always compares CRCs.
        /// </summary>
        public virtual bool TestArchive()
        {
            return TestEntries(true);
        }

        public IEnumerator<ZipArchiveEntry> GetEnumerator()
        {
            return _entries.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Dispose()
        {
            if (_archive != null)
            {
                _archive.Dispose();
                _archive = null;
            }
        }
    }
}
