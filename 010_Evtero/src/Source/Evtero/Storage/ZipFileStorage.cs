/*
 * Presents one directory inside a shared ZipFile as an IFileStorage. Each instance takes a
 * reference on the ZipFile when constructed and releases it in Dispose, so sub-storages created by
 * CreateSubStorage share the same archive. Names are prefixed with RootDirectory before lookup.
 * OpenStream copies non-seekable entry streams into memory so callers can always seek.
 */
using System;
using System.IO;
using System.Linq;
using Evtero.Zip;

namespace Evtero.Storage
{
    public class ZipFileStorage : IFileStorage
    {
        /// <summary>
        /// Both separator characters are used when splitting, so backslash and slash paths give the
        /// same parts.
        /// </summary>
        private static readonly char[] Separators = new[]{Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar};
        private ZipFile _zipFile;

        public ZipFileStorage(ZipFile zipFile, string rootDir)
        {
            // A non-empty root is made to end with "/", so the prefix test in GetEntries cannot
            // match a sibling such as "ab/" for root "a". A null or empty root is kept as is.
            RootDirectory = string.IsNullOrEmpty(rootDir) || (rootDir.EndsWith("/"))
                ? rootDir
                : rootDir + "/";
            _zipFile = zipFile;
            _zipFile.AddReference();
        }

        public string RootDirectory { get; set; }

        public IFileStorage CreateSubStorage(string directory)
        {
            return new ZipFileStorage(_zipFile, Path.Combine(RootDirectory, directory));
        }

        public StorageEntry[] GetEntries()
        {
            var list = new SetArray<StorageEntry>();
            // Example with root "a/" (rootLength 1): file "a/b.txt" splits into 2 parts and is
            // listed as is. File "a/c/d.txt" has 3 parts and is reported as directory "a/c/".
            // Directory entry "a/c/" has 2 parts and is listed directly.
            string[] rootArray = RootDirectory.Split(Separators, StringSplitOptions.RemoveEmptyEntries);
            int rootLength = rootArray.Length;
            foreach (var entry in _zipFile.GetEntries())
            {
                if (entry.Path.StartsWith(RootDirectory))
                {
                    var pathParts = entry.Path.Split(Separators, StringSplitOptions.RemoveEmptyEntries);
                    if (pathParts.Length == rootLength + 1)
                    {
                        list.Add(new StorageEntry(entry.Type, entry.Path));
                    }
                    else if (entry.Type != StorageEntry.EntryType.Directory && pathParts.Length > rootLength)
                    {
                        list.Add(new StorageEntry(StorageEntry.EntryType.Directory,
                            string.Join("/", pathParts.Take(rootLength + 1)) + '/'));
                    }
                }
            }
            return list.Array;
        }

        public string GetDirectoryName(string path)
        {
            return Path.GetDirectoryName(path);
        }

        public string GetAssetName(string path)
        {
            return Path.GetFileName(path);
        }

        public string CombinePath(string path1, string path2)
        {
            return Path.Combine(path1, path2);
        }

        public bool StreamExists(string name)
        {
            return _zipFile.ContaintsEntry(RootDirectory == null ? name : Path.Combine(RootDirectory, name));
        }

        public Stream OpenStream(string name)
        {
            Stream stream = null;
            if (_zipFile != null && name != null)
            {
                stream = _zipFile.OpenStream(RootDirectory == null ? name : Path.Combine(RootDirectory, name));
                // Non-seekable entry streams are copied into a MemoryStream rewound to the start,
                // and the original is disposed.
                if (stream != null && !stream.CanSeek)
                {
                    Stream memoryStream = new MemoryStream();
                    stream.CopyTo(memoryStream);
                    memoryStream.Seek(0, SeekOrigin.Begin);
                    stream.Dispose();
                    stream = memoryStream;
                }
            }
            return stream;
        }

        public void Dispose()
        {
            // Releases this instance's reference once, then clears the field so later calls do
            // nothing.
            if (_zipFile != null)
            {
                _zipFile.Release();
                _zipFile = null;
            }
        }

        public override string ToString()
        {
            return $"ZipFileStorage(ZipPath: {System.IO.Path.Combine(RootDirectory, _zipFile.ToString())})";
        }
    }
}
