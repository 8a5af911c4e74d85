/*
 * Adapts a FileInfo to IFile. Each SyncFileMode maps to a FileInfo open call, and size, timestamps
 * and deletion are also exposed. Open and Append hold the file with FileShare.None until the
 * caller disposes the stream.
 */
using System.IO;

namespace SyncPclStorage.NET {
    public class SyncFile : IFile {
        private FileInfo _fileInfo;

        internal SyncFile(FileInfo fileInfo) => _fileInfo = fileInfo;

        public SyncFile(string path) => _fileInfo = new FileInfo(path);

        public bool Exists => _fileInfo.Exists;
        public long Size => _fileInfo.Length;

        public Stream Open(SyncFileMode mode) {
            switch (mode) {
            case SyncFileMode.OpenForRead:
                return _fileInfo.OpenRead();
            case SyncFileMode.Create:
                var result = _fileInfo.OpenWrite();
                // OpenWrite does not truncate, so without this, writing 3 bytes over a 10-byte
                // file would leave 7 stale bytes.
                result.SetLength(0);
                return result;
            case SyncFileMode.Open:
                return _fileInfo.Open(System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite, System.IO.FileShare.None);
            case SyncFileMode.Append:
                var appended = _fileInfo.Open(System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite, System.IO.FileShare.None);
                // Writes now extend the file, but the stream stays readable, so reads return
                // nothing until the caller seeks back.
                appended.Seek(0, System.IO.SeekOrigin.End);
                return appended;
            default:
                throw new System.NotSupportedException();
            }
        }

        public void Delete() {
            if (_fileInfo.Exists)
                _fileInfo.Delete();
        }

        /// <summary>
        /// Swallows every exception from Delete, for example when another stream still holds the
        /// file.
        /// </summary>
        public void DeleteSafe() {
            try {
                Delete();
            }
            catch {}
        }

        public string Path => _fileInfo.FullName;
        public System.DateTime LastWriteTime => _fileInfo.LastWriteTime;
        public System.DateTime CreationTime => _fileInfo.CreationTime;
    }
}
