/*
 * File on the local file system. Open maps each mode to a FileStream and creates the parent
 * directories before any write.
 */
using System;
using System.IO;

namespace Core.Storage
{
    public class FileSystemFile : IFile
    {
        public FileSystemFile(string path)
        {
            Path = System.IO.Path.GetFullPath(path);
        }

        public string Path { get; }

        public bool Exists => System.IO.File.Exists(Path);

        public DateTime LastWriteTime => System.IO.File.GetLastWriteTime(Path);

        /// <summary>
        /// Size is 0 for a missing file.
        /// </summary>
        public long Size => Exists ? new FileInfo(Path).Length : 0;

        public Stream Open(XFileMode mode)
        {
            switch (mode)
            {
                case XFileMode.Read:
                    // Read fails if the file is absent and lets other readers share it.
                    return new FileStream(Path, FileMode.Open, FileAccess.Read, FileShare.Read);
                case XFileMode.Write:
                    CreateParent();
                    // Write creates or truncates the file and takes it exclusively.
                    return new FileStream(Path, FileMode.Create, FileAccess.Write, FileShare.None);
                default:
                    CreateParent();
                    // Any other mode opens or creates the file without truncating it, for both
                    // reading and writing.
                    return new FileStream(Path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
            }
        }

        public void Delete()
        {
            if (Exists) System.IO.File.Delete(Path);
        }

        private void CreateParent()
        {
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(Path));
        }
    }
}
