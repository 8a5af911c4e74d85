namespace Core.Storage
{
    /// <summary>The device's file storage: hands out directories by path.</summary>
    public interface IStorage
    {
        IDirectory OpenDirectory(string path);
    }
}
