namespace Core.Storage
{
    public class FileSystemStorage : IStorage
    {
        public IDirectory OpenDirectory(string path)
        {
            return new FileSystemDirectory(path);
        }
    }
}
