/*
 * Returns a directory abstraction for a path within this storage.
 */
namespace Core.Storage
{
    public interface IStorage
    {
        IDirectory OpenDirectory(string path);
    }
}
