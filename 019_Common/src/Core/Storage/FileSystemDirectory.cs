/*
 * Directory on the local file system. Its path is made absolute at construction, so later changes
 * of the current directory don't move it.
 */
using System.IO;
using System.Linq;

namespace Core.Storage
{
    public class FileSystemDirectory : IDirectory
    {
        public FileSystemDirectory(string path)
        {
            Path = System.IO.Path.GetFullPath(path);
        }

        public string Path { get; }

        public bool Exists()
        {
            return Directory.Exists(Path);
        }

        public void Create()
        {
            Directory.CreateDirectory(Path);
        }

        public IDirectory Subdirectory(string name)
        {
            return new FileSystemDirectory(System.IO.Path.Combine(Path, name));
        }

        public IFile File(string name)
        {
            return new FileSystemFile(System.IO.Path.Combine(Path, name));
        }

        public IFile[] GetFiles(string pattern)
        {
            if (!Exists()) return new IFile[0];
            // Returns only files directly in this directory; a missing directory yields an empty
            // array, and a null pattern means all files.
            return Directory.GetFiles(Path, pattern ?? "*").Select(p => (IFile)new FileSystemFile(p)).ToArray();
        }
    }
}
