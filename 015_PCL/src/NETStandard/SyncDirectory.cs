/*
 * Adapts a DirectoryInfo to IDirectory. Child paths are joined to the full path with Path.Combine,
 * and listed entries are wrapped as new SyncFile and SyncDirectory objects.
 */
using System.IO;
using System.Linq;

namespace SyncPclStorage.NET {
    public class SyncDirectory : IDirectory {
        private DirectoryInfo _dirInfo;

        internal SyncDirectory(DirectoryInfo dirInfo) => _dirInfo = dirInfo;
        public void Create() => _dirInfo.Create();
        public string Path => _dirInfo.FullName;
        public SyncDirectory(string path) => _dirInfo = new DirectoryInfo(path);
        public bool Exists() => _dirInfo.Exists;
        /// <summary>
        /// Path.Combine returns a rooted argument unchanged, so the result need not lie under this
        /// directory.
        /// </summary>
        public IDirectory Subdirectory(string path) => new SyncDirectory(System.IO.Path.Combine(Path, path));
        public IFile File(string path) => new SyncFile(System.IO.Path.Combine(Path, path));
        public IFile[] GetFiles(string pattern) => _dirInfo.GetFiles(pattern).Select(fi => new SyncFile(fi)).ToArray();
        public IDirectory[] GetDirectories(string pattern) => _dirInfo.GetDirectories(pattern).Select(di => new SyncDirectory(di)).ToArray();
    }
}
