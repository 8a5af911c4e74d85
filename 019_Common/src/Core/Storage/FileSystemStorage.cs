namespace Core.Storage
{
    /// <summary><see cref="IStorage"/> on the local file system (System.IO).</summary>
    public class FileSystemStorage : IStorage
    {
        public IDirectory OpenDirectory(string path)
        {
            return new FileSystemDirectory(path);
        }
    }
}
