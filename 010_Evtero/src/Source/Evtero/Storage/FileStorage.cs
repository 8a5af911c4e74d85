/*
 * Serves files from the local file system. Names are combined with RootDirectory and normalised
 * when a root is set, used as given when it is null, then checked with File.Exists. OpenStream
 * returns a read-only stream the caller owns, or null for a null name or a missing file, and
 * throws once Dispose has set the disposed flag; the other members ignore that flag.
 */
using System.IO;

namespace Evtero.Storage
{
    
    public class FileStorage : IFileStorage
    {
        private bool _isDisposed;

        public FileStorage(string rootDir)
        {
            RootDirectory = rootDir;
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
            // GetFullPath normalises the combined path, so segments such as .. are resolved before
            // the existence check.
            string path = RootDirectory == null ? name : Path.GetFullPath(Path.Combine(RootDirectory, name));
            return File.Exists(path);
        }

        public Stream OpenStream(string name)
        {
            if (_isDisposed)
            {
                throw new System.ObjectDisposedException(ToString());
            }
            Stream stream = null;
            if (name != null)
            {
                var path = RootDirectory == null ? name : Path.GetFullPath(Path.Combine(RootDirectory, name));
                if (File.Exists(path))
                {
                    stream = File.OpenRead(path);
                }
            }
            return stream;
        }

        public string RootDirectory { get; set; }

        /// <summary>
        /// Requires RootDirectory to be set, since Path.Combine rejects null; the new storage is
        /// rooted at the combined path.
        /// </summary>
        public IFileStorage CreateSubStorage(string directory)
        {
            return new FileStorage(Path.Combine(RootDirectory, directory));
        }

        public void Dispose()
        {
            _isDisposed = true;
        }

        public override string ToString()
        {
            return $"FileStorage(RootDirectory: {RootDirectory})";
        }


        /// <summary>
        /// Lists only the immediate children of RootDirectory, each with its full path.
        /// DirectoryInfo results count as directories and everything else as files.
        /// </summary>
        public StorageEntry[] GetEntries()
        {
            DirectoryInfo directory = new DirectoryInfo(RootDirectory);
            System.IO.FileSystemInfo[] fsInfo = directory.GetFileSystemInfos();
            StorageEntry[] entries = new StorageEntry[fsInfo.Length];
            for (int i = 0; i < fsInfo.Length; i++)
            {
                StorageEntry.EntryType type = fsInfo[i] is System.IO.DirectoryInfo ? StorageEntry.EntryType.Directory : StorageEntry.EntryType.File;
                entries[i] = new StorageEntry(type, fsInfo[i].FullName);
            }
            return entries;
        }
    }
}
